/*
 * Registers itself with GameManager.Instance each time it is enabled, and on request passes its
 * machineNo to GameManager.activatingMachine.
 */
using UnityEngine;

public class ActivatingParts : MonoBehaviour
{
    public int machineNo;
    public GameObject currentPart;

    private void OnEnable()
    {
        GameManager.Instance.activatingParts = this;
    }

    public void activateMachine()
    {
        GameManager.Instance.activatingMachine(machineNo);
    }
}
