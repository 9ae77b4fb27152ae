/*
 * Holds one object reference, distObject, and has no behaviour.
 */
using UnityEngine;

public class WaterDip : MonoBehaviour
{
    public GameObject distObject;
}
