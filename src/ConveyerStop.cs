/*
 * Marks a stopping point for the conveyer belt. Once per enable, a collider that stays within 0.2
 * units is treated as the belt: the belt is halted and disabled, and then either a paint or dryer
 * step starts or the build advances to the next task. Above level 10 the stop does nothing.
 */
using UnityEngine;

public class ConveyerStop : MonoBehaviour
{
    public  bool doubleTask;
    public bool isPaint;

    public GameObject paintPanel;
    public GameObject steamMachine;
    bool isReached;
    private void OnEnable()
    {
        isReached = false;
    }

    private void OnTriggerStay(Collider other)
    {
        if (Level.levelNumber > 10)
            return;

        if (!isReached)
        {
            if (Vector3.Distance(transform.position, other.transform.position) < 0.2f)
            {
                // Assumes the staying collider carries a ConveyerBelt; setting the throttle to
                // zero also clears the value that Update applies.
                other.GetComponent<ConveyerBelt>().inputThrottle = 0;
                other.GetComponent<ConveyerBelt>().enabled = false;


                if(doubleTask)
                {
                    if (isPaint)
                    {
                        FindObjectOfType<PaintTaskController>().enabled = true;
                        paintPanel.SetActive(true);
                    }
                    else
                    {
                        if(steamMachine != null)
                            steamMachine.GetComponent<PaintDryer>().enabled = true;
                    }
                }
                else
                {
                    // Advances the shared task counter before the bus part for the current level
                    // is shown and a machine is activated.
                    GameManager.Instance.currentTask++;

                    GameManager.Instance.busProps.activatingBusPart(Level.levelNumber);
                    // Level 7 goes through the water task's machine; every other single-task level
                    // goes through ActivatingParts.
                    if (Level.levelNumber == 7) // water
                        GameManager.Instance.activatingWaterTask.activateMachine();
                    else
                    {
                        Debug.Log("UUUUUUUUUUUUUUUUUUUUUUU");
                        GameManager.Instance.activatingParts.activateMachine();
                    }
                }
                // isReached together with self-deactivation keeps the stop from firing again until
                // it is re-enabled.
                isReached = true;
                gameObject.SetActive(false);
            }


        }

    }
}
