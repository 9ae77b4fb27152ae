/*
 * Data only: a machine's type and the objects linked to it, with no behaviour.
 */
using UnityEngine;

public class MachineMovement : MonoBehaviour
{
    public MachineType machineType;
    public GameObject[] attachPart;
    public bool temp;
    public ActivatingParts activatingParts;
    public BusProp busProp;
}
