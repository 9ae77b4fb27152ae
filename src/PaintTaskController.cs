/*
 * An empty component; the tests find it by type and check that it is enabled.
 */
using UnityEngine;

public class PaintTaskController : MonoBehaviour
{
}
