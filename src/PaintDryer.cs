/*
 * An empty component; the tests look only at whether it is enabled.
 */
using UnityEngine;

public class PaintDryer : MonoBehaviour
{
}
