/*
 * Treats its children as alternative vehicle bodies. On enable it shows only body 0 for levels
 * below 5 and body 1 for later levels, and keeps that body as currentBody. updateVehicle then
 * reveals that body's parts in order.
 */
using UnityEngine;

public class BuildVehicle : MonoBehaviour
{
    public GameObject[] Body;

    public GameObject currentBody;

    private void OnEnable()
    {
        setVehicle();
    }

    void setVehicle()
    {
        Body = new GameObject[transform.childCount];
        for (int i = 0; i < Body.Length; i++)
        {
            Body[i] = transform.GetChild(i).gameObject;
        }

       
        activatingBody((Level.levelNumber < 5) ?  0 : 1);
        currentBody = Body[(Level.levelNumber < 5) ? 0 : 1];
    }

    public void activatingBody(int val)
    {
        for (int i = 0; i < Body.Length; i++)
            Body[i].SetActive((i == val) ? true : false); 
    }

    /// <summary>
    /// This overload shows every body at once, unlike the indexed overload that shows one.
    /// </summary>
    public void activatingBody()
    {
        for (int i = 0; i < Body.Length; i++)
            Body[i].SetActive(true);
        
    }

    public void updateVehicle(int val)
    {
        // Children 0..val are shown and any ActivatingParts or ActivatingWaterTask on them is
        // enabled. For example, val 2 shows children 0, 1 and 2 and hides the rest.
        for (int i = 0; i < currentBody.transform.childCount; i++)
        {
            if (i <= val)
            {
               currentBody.transform.GetChild(i).gameObject.SetActive(true);
                if(currentBody.transform.GetChild(i).GetComponent<ActivatingParts>())
                    currentBody.transform.GetChild(i).GetComponent<ActivatingParts>().enabled = true;

                if (currentBody.transform.GetChild(i).GetComponent<ActivatingWaterTask>())
                    currentBody.transform.GetChild(i).GetComponent<ActivatingWaterTask>().enabled = true;
            }
            else
                currentBody.transform.GetChild(i).gameObject.SetActive(false);
        }

    }
}
