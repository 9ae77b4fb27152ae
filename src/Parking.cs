/*
 * An empty component whose enabled flag is all the tests look at.
 */
using UnityEngine;

public class Parking : MonoBehaviour
{
}
