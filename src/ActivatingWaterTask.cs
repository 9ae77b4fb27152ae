/*
 * Sets up the water-dip step of the build: when enabled (except on level 10) it registers itself
 * with GameManager, clears the static isWashed flag, finds the object tagged UpperBody, leaves an
 * empty placeholder where it starts, aims waterDip at it and hides the next station. One second
 * later a highlight capsule is attached to the upper body. activateMachine hands the upper body
 * and the placeholder to the chosen machine as its two attach parts. enablePointerOnConveyerBelt
 * moves the highlight onto the placeholder, and enableNextStationAndProps gives control back to
 * the conveyer belt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivatingWaterTask : MonoBehaviour
{
    public int machineNo;
    public GameObject upperBody;
    public WaterDip waterDip;
    public GameObject tempUpperBody;

    public GameObject nextStation;

    public static bool isWashed;
    private void OnEnable()
    {
        if (Level.levelNumber == 10)
            return;
        GameManager.Instance.activatingWaterTask = this;
        isWashed = false;
        upperBody = GameObject.FindWithTag("UpperBody");
        // The coroutine runs after upperBody is assigned, because PremitiveCapsule parents the
        // capsule to whatever upperBody holds when it fires.
        StartCoroutine(Wait(1f));
        tempUpperBody = new GameObject("TempUpperBody");
        tempUpperBody.transform.position = upperBody.transform.position;
        tempUpperBody.transform.rotation = upperBody.transform.rotation;
        // Assigning transform.parent keeps the world pose just copied, so the placeholder marks
        // where the upper body started.
        tempUpperBody.transform.parent = upperBody.transform.parent;
        waterDip.distObject = upperBody;

        waterDip.enabled = true;
        nextStation.SetActive(false);

    }

    public void activateMachine()
    {
        // Replaces any earlier attach list. Slot 0 is the part that gets moved and slot 1 is the
        // placeholder.
        GameManager.Instance.machines[machineNo].GetComponent<MachineMovement>().attachPart = new GameObject[2];

        GameManager.Instance.machines[machineNo].GetComponent<MachineMovement>().attachPart[0] = upperBody;
        GameManager.Instance.machines[machineNo].GetComponent<MachineMovement>().attachPart[1] = tempUpperBody;
        GameManager.Instance.activatingMachine(machineNo);
    }
    IEnumerator Wait(float wait)
    {
        yield return new WaitForSeconds(wait);
        PremitiveCapsule(upperBody);
    }

    void PremitiveCapsule(GameObject obj)
    {
        GameObject capsulePod = GameObject.CreatePrimitive(PrimitiveType.Capsule);
        capsulePod.transform.parent = obj.transform;
        capsulePod.transform.position = obj.transform.position;
        capsulePod.transform.localScale = new Vector3(0.09615421f, 0.1482557f, 0.1482557f);

        capsulePod.GetComponent<MeshRenderer>().material = Resources.Load("Materials/Highlight") as Material;
    }

    public void enablePointerOnConveyerBelt()
    {
        // The capsule is appended as the upper body's last child when it is created, so this hides
        // it unless another child was added after it.
        upperBody.transform.GetChild(upperBody.transform.childCount - 1).gameObject.SetActive(false);
        PremitiveCapsule(tempUpperBody);
    }

    public void enableNextStationAndProps()
    {
        if (Level.levelNumber > 10)
            return;

        Debug.Log("enableNextStationAndProps");
        GameManager.Instance.machines[machineNo].GetComponent<MachineMovement>().enabled = false;
        GameObject.FindWithTag("ConveyerBelt").transform.GetChild(0).GetComponent<ConveyerBelt>().enabled = true;
        nextStation.SetActive(true);
    }
}
