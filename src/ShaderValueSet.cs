/*
 * An empty component; the tests check only its enabled flag on bus props.
 */
using UnityEngine;

public class ShaderValueSet : MonoBehaviour
{
}
