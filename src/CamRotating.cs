/*
 * Orbits the object around its target about the world up axis at 50 degrees per second.
 */
using UnityEngine;
public class CamRotating : MonoBehaviour
{
    public GameObject target;

    void OnEnable()
    {

    }

    void Update()
    {
        transform.RotateAround(target.transform.position, Vector3.up, 50 * Time.deltaTime);
    }
}
