/*
 * Spins the object about the left axis while it slides down from upperLimit to lowerLimit at one
 * unit per second, then jumps back to the top.
 */
using UnityEngine;

public class ArrowAnimation : MonoBehaviour
{
    public float speed;
    public float upperLimit;
    public float lowerLimit;

    float val;

    private void OnEnable()
    {
        val = upperLimit;
    }

    private void Update()
    {
        transform.Rotate(Vector3.left, speed * Time.deltaTime);
        if (val < lowerLimit)
            val = upperLimit;

        val -= Time.deltaTime;
        transform.position = new Vector3(transform.position.x, val, transform.position.z);

    }
}
