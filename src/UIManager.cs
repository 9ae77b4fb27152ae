/*
 * Toggles the UI panels and control groups and writes the countdown; Awake sets the static
 * Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameObject[] panels;
    public GameObject conveyerBeltControls;
    public GameObject carControls;
    public Text gamePlayTimerText;

    private void Awake()
    {
        Instance = this;
    }

    public void activatingPanels(int val)
    {
        // Activates only panels[val]; a val outside the array, such as -1, hides every panel.
        for (int i = 0; i < panels.Length; i++)
            panels[i].SetActive(i == val);
    }

    public void activatingConveyerBeltControls(bool val)
    {
        conveyerBeltControls.SetActive(val);
    }

    public void activatingCarControls(bool val)
    {
        carControls.SetActive(val);
    }

    public void setGamePlayTimer(float time)
    {
        // Seconds are truncated first: 119.9 gives 119, shown as 1:59.
        gamePlayTimerText.text = ((int)time / 60) + ":" + ((int)time % 60).ToString("00");
    }
}
