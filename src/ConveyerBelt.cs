/*
 * Drives the belt along world z from a UI slider and clamps it to a fixed z range. On Awake it
 * shows child 1 for levels up to 4 and child 2 for later levels. Enabling it shows the belt
 * controls, switches the main camera to smooth follow and zeroes the slider. Disabling it stops
 * sound effect 1, returns the camera to mouse orbit and hides the controls.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class ConveyerBelt : MonoBehaviour
{
    public float speed;
    [Range(-1, 1)]
    public float inputThrottle;

    public Slider slider;

    private void Awake()
    {
        if (Level.levelNumber <= 4)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);

        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);
        }
    }

    private void OnEnable()
    {
        UIManager.Instance.activatingConveyerBeltControls(true);
        Camera.main.GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.SmoothFollow;
        slider.value = 0;
    }

    private void OnDisable()
    {
        SoundManager.instance.stopSoundEffect(1);
        if (Camera.main.GetComponent<VehicleCameraController>())
            Camera.main.GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.MouseOrbit;
        UIManager.Instance.activatingConveyerBeltControls(false);
    }

    private void Update()
    {

        // Lerp with t = deltaTime covers a deltaTime fraction of speed * inputThrottle, which is
        // about that many units per second. For example, speed 2 with throttle -1 moves z down
        // about 2 units per second.
        transform.position = new Vector3(transform.position.x,
                                         transform.position.y,
                                         Mathf.Lerp(transform.position.z, transform.position.z + speed * inputThrottle, Time.deltaTime));

        transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Clamp(transform.position.z, -111.3891f, 36.92648f));
    }

    public void setThrottleInput()
    {
        // The slider value is truncated to an int before being negated, so only whole values move
        // the belt. A value of 0.7 gives 0 and 1 gives -1.
        inputThrottle = -1 * (int) slider.value;

        if (inputThrottle != 0)
            SoundManager.instance.playSoundEffect(1);
        else
            SoundManager.instance.stopSoundEffect(1);

    }

    public void sliderPointerUp()
    {
        // Releasing the slider puts it back at 0.
        slider.value = 0;
    }
}
