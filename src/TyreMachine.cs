/*
 * An empty component; a test checks only that it becomes enabled.
 */
using UnityEngine;

public class TyreMachine : MonoBehaviour
{
}
