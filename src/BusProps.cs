/*
 * Chooses a prop set and bus part by level on enable: index 0 below level 5 and index 1 from level
 * 5 on. The chosen bus part is then activated. activatingBusPart shows only the child that getTask
 * picks from a level or task number and enables that child's BusProp.
 */
using UnityEngine;

public class BusProps : MonoBehaviour
{

    public GameObject[] partNProps;

    public GameObject[] busParts;

    public GameObject currentBusPart;

    private void OnEnable()
    {
        if(Level.levelNumber < 5)
        {
            partNProps[0].SetActive(true);
            partNProps[1].SetActive(false);
            currentBusPart = busParts[0];
        }
        else
        {
            partNProps[0].SetActive(false);
            partNProps[1].SetActive(true);
            currentBusPart = busParts[1];
        }

        currentBusPart.SetActive(true);
    }


    public void activatingBusPart(int val)
    {
        for (int i = 0; i < currentBusPart.transform.childCount; i++)
        {
            Debug.Log("VAL = " + getTask(val));
            // Every child except the one getTask picks is deactivated, so exactly one prop child
            // stays visible.
            currentBusPart.transform.GetChild(i).gameObject.SetActive((i == getTask(val)) ? true : false);
            if(i == getTask(val))
            {
                currentBusPart.transform.GetChild(i).gameObject.SetActive(true);
                if (currentBusPart.transform.GetChild(i).GetComponent<BusProp>())
                {
                    Debug.Log("444444444444444444444444");
                    currentBusPart.transform.GetChild(i).GetComponent<BusProp>().enabled = true;
                }

            }
            else
            {
                currentBusPart.transform.GetChild(i).gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Worked values: 5 gives 0, 6 gives 1, 7 gives 2, 8 gives 4 and 9 gives 5.
    /// </summary>
    int getTask(int levelNumber)
    {
        if (levelNumber == 5)
            return levelNumber - 5;

        if (levelNumber > 7)
            return levelNumber - 4;

        if (levelNumber > 5)
            return levelNumber - 5;

        // This test reads the static Level.levelNumber rather than the argument. Values below 5
        // pass through unchanged on early levels and are shifted up by one otherwise.
        if (Level.levelNumber < 5)
            return levelNumber;

       return levelNumber + 1;
    }
}
