/*
 * Registers itself on enable as GameManager's busProp. GameManager.activatingMachine assigns
 * machineMovement first and then calls updateBusProp, which gives a DoubleArm or Lifter machine
 * the prop it must carry. Other machine types are left untouched.
 */
using UnityEngine;

public class BusProp : MonoBehaviour
{
    public int taskNumber;
    public int[] machineNo;

    public MachineMovement machineMovement;
    private void OnEnable()
    {
        GameManager.Instance.busProp = this;
    }
    public void updateBusProp()
    {
        if (transform.childCount > 0)
        {
            if (machineMovement.machineType == MachineType.DoubleArm || machineMovement.machineType == MachineType.Lifter)
            {
                // The array is sized taskNumber + 1 so that slot taskNumber exists; the earlier
                // slots stay null.
                machineMovement.attachPart = new GameObject[taskNumber + 1];
                machineMovement.temp = false;
                if (Level.levelNumber == 10)
                {
                    machineMovement.attachPart[taskNumber] = GameManager.Instance.activatingParts.transform.parent.gameObject;
                    // Level 10 attaches the parent of the active ActivatingParts and picks a fixed
                    // grandchild of the current bus part, then returns before any ShaderValueSet
                    // is changed.
                    machineMovement.activatingParts.currentPart = GameManager.Instance.busProps.currentBusPart.transform.GetChild(6).GetChild(0).gameObject;
                    transform.GetChild(0).gameObject.SetActive(true);
                    return;
                }
                machineMovement.attachPart[taskNumber] = transform.GetChild(taskNumber).gameObject;

                // Only the child at taskNumber keeps its ShaderValueSet enabled; each of the
                // others has it disabled.
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).GetComponent<ShaderValueSet>())
                        transform.GetChild(i).GetComponent<ShaderValueSet>().enabled = (i == taskNumber) ? true : false;
                }


            }
        }
    }
}
