/*
 * Central singleton for a level. On enable it seeds the countdown from levelTimer and sets
 * currentTask to the level number. Level 11 sets up the player cars with a follow camera, while
 * other levels place the conveyer belt at its stop and collect the level's machines. Other
 * components route through it: ConveyerStop and ActivatingWaterTask call activatingMachine, which
 * connects the shared ActivatingParts and BusProp to the chosen machine. upgradeVehicle and
 * activatingBusSideProp turn currentTask into a visible vehicle stage or prop. A completed
 * rewarded video shows the double-gameplay panel and restarts a 120-second countdown driven by
 * checkTimer.
 */
using UnityEngine;
using System.Collections;
using EVP;
public class GameManager : MonoBehaviour
{

    public static GameManager Instance;
    public BuildVehicle buildVehicle;

    public int currentTask;

    [Header("Conveyer Belt")]
    public ConveyerBelt conveyerBelt;
    public GameObject[] ConveyerStops;
    public GameObject conveyerBeltPosContainer;
    public GameObject[] conveyerBeltIniPos;


    [Header("Last Level")]
    public GameObject playerCars;
    public Parking parking;

    [Header("Machines")]
    public GameObject machineContainer;
    public GameObject[] machines;

    public GameObject currentMachine;


    [Header("Activating Bus Parts")]
    public ActivatingParts activatingParts;

    [Header("Activating Side Props")]
    public BusProps busProps;
    public BusProp busProp;

    [Header("Water Dipper")]
    public ActivatingWaterTask activatingWaterTask;

    [Header("Timer")]
    public float[] levelTimer;

    public float gamePlayTimer;
  
    void Awake()
    {
        // Keeps the first instance and destroys any later GameManager object.
        if(Instance == null)
            Instance = this;
        else if (Instance != this)
            Destroy(gameObject);

        ConsoliAds.Instance.HideBanner();
    }

    void OnEnable()
    {
        // levelTimer needs an entry for every level index used, up to 11.
        gamePlayTimer = levelTimer[Level.levelNumber];

        currentTask = Level.levelNumber;
        if (Level.levelNumber == 11)
        {
           lastLevel();
            activatingParking(false);
        }
        else
        {
            setConveyerBelt();
            setMachines();
        }

        if (PluginsInitialization.isPluginInitialized)
            ConsoliAds.Instance.LoadRewarded(3);

        // Subscribed here and removed in OnDisable, so re-enabling does not stack handlers.
        ConsoliAds.onRewardedVideoAdCompletedEvent += Instance_OnCompleteRewardedVideo;
    }

    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= Instance_OnCompleteRewardedVideo;
    }

    /// <summary>
    /// Every completed rewarded video shows the double-gameplay panel, resets the timer to 120
    /// seconds, starts checkTimer once per second and plays the success sound.
    /// </summary>
    private void Instance_OnCompleteRewardedVideo()
    {
        PluginsInitialization.isRewarded = false;

        if (!PluginsInitialization.isRewarded)
        {
            UIManager.Instance.activatingPanels((int)InGamePanels.DoubleGamePlayLevelCompletePanel);
            gamePlayTimer = 120f;
            InvokeRepeating("checkTimer", 0, 1f);
            PluginsInitialization.isRewarded = true;
            SoundManager.instance.soundEffectPlay(SoundManager.instance.inAppSuccess);
        }

    }
    void setConveyerBelt()
    {
        // Levels below 5 use the first stop layout and later levels use the second.
        conveyerBeltPosContainer = (Level.levelNumber < 5) ? ConveyerStops[0] : ConveyerStops[1];

        conveyerBeltIniPos = new GameObject[conveyerBeltPosContainer.transform.childCount];

        for (int i = 0; i < conveyerBeltIniPos.Length; i++)
            conveyerBeltIniPos[i] = conveyerBeltPosContainer.transform.GetChild(i).gameObject;

        // The belt starts at stop getStopNo - 1. For level 3 that is getStopNo 4, so the belt
        // starts at stop 3 and stop 4 is activated below.
        conveyerBelt.gameObject.transform.position = conveyerBeltIniPos[getStopNo(Level.levelNumber)-1].transform.position;


        if (Level.levelNumber < 5)
            activatingNextStop(getStopNo(Level.levelNumber));
        else
        {
            // Level 5 starts at stop 0 and activates stop 0. Levels 6 and 7 activate the stop
            // after the start, and level 8 starts at stop 2 and activates stop 4.
            if (Level.levelNumber == 5)
                activatingNextStop(getStopNo(Level.levelNumber)-1);
            else
            {
                if (Level.levelNumber > 7)
                    activatingNextStop(getStopNo(Level.levelNumber) + 1);
                else
                    activatingNextStop(getStopNo(Level.levelNumber));
            }
        }
    }

    /// <summary>
    /// Shows only stop val and hides all others; an out-of-range val hides every stop.
    /// </summary>
    void activatingNextStop(int val)
    {
        for (int i = 0; i < conveyerBeltIniPos.Length; i++)
            conveyerBeltIniPos[i].SetActive((i == val) ? true : false);
    }

    public void activateConveyerBelt(bool val)
    {
        conveyerBelt.enabled = val;
    }

    /// <summary>
    /// For example, 5 and 6 both give 1, 9 gives 4 and 2 gives 3.
    /// </summary>
    int getStopNo(int levelNumber)
    {
        if (levelNumber == 5)
            return levelNumber - 4;

        if (levelNumber > 5)
            return levelNumber - 5;

        return levelNumber + 1;
    }
    /// <summary>
    /// Levels below 5 use machine group 0 and later levels use group 1. machines is rebuilt from
    /// that group's children, so indices passed to activatingMachine refer to that group.
    /// </summary>
    void setMachines()
    {
        machineContainer.transform.GetChild(0).gameObject.SetActive((Level.levelNumber < 5) ? true : false);
        machineContainer.transform.GetChild(1).gameObject.SetActive((Level.levelNumber < 5) ? false : true);
        machines = new GameObject[machineContainer.transform.GetChild((Level.levelNumber < 5) ? 0 : 1).childCount];
        for (int i = 0; i < machines.Length; i++)
            machines[i] = machineContainer.transform.GetChild((Level.levelNumber < 5) ? 0 : 1).GetChild(i).gameObject;
    }

    public void activatingMachine(int val)
    {
        Debug.Log("AAAAAAAAAAAAAAAAAAA = " + val);
        for (int i = 0; i < machines.Length; i++)
        {
            if (i == val)
            {
                if (machines[i].GetComponent<MachineMovement>())
                {
                    Debug.Log("222222222222222222222 = " + i);
                    currentMachine = machines[i].gameObject;
                    // Cross-links the machine with the shared ActivatingParts and BusProp before
                    // updateBusProp runs, because updateBusProp reads busProp.machineMovement.
                    currentMachine.GetComponent<MachineMovement>().activatingParts = activatingParts;
                    busProp.machineMovement = currentMachine.GetComponent<MachineMovement>();
                    currentMachine.GetComponent<MachineMovement>().busProp = busProp;

                    busProp.updateBusProp();
                    machines[i].GetComponent<MachineMovement>().enabled = true;
                }
                else if (machines[i].GetComponent<TyreMachine>())
                {
                    machines[i].GetComponent<TyreMachine>().enabled = true;
                    currentMachine = machines[i].gameObject;
                }
                    
            }
            else
            {
                if (machines[i].GetComponent<MachineMovement>())
                    machines[i].GetComponent<MachineMovement>().enabled = false;
            }
        }
    }


    public void showRewardedVideo()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(4);
            // isRewarded is cleared only when the ad show is requested.
            PluginsInitialization.isRewarded = false;
        }

    }
    /// <summary>
    /// Maps a task number to a vehicle stage: 5 gives 0, 6 and 7 give 2, 8 gives 4 and 9 gives 5.
    /// Values below 5 are unchanged. updateVehicle then shows children 0 through that stage.
    /// </summary>
    public void upgradeVehicle()
    {
        if (currentTask == 5)
            currentTask = currentTask - 5;
        else if (currentTask == 6)
            currentTask = currentTask - 4;
        else if (currentTask == 7)
            currentTask = currentTask - 5;
        else if (currentTask > 7)
            currentTask = currentTask - 4;

        Debug.Log("CUrrent Task = " + currentTask);
        buildVehicle.updateVehicle(currentTask);
    }

    public void activatingBusSideProp()
    {
        // busProps applies its own getTask mapping to the raw task number.
        busProps.activatingBusPart(currentTask);
    }
    public void activatingParking(bool val)
    {
        parking.enabled = val;
    }
    /// <summary>
    /// Points the follow camera at the player cars with a fixed distance and height, then enables
    /// car controls and disables the belt half a second later.
    /// </summary>
    void lastLevel()
    {
        Debug.Log("Last Level");
        Camera.main.GetComponent<VehicleCameraController>().target = playerCars.transform;
        Camera.main.GetComponent<VehicleCameraController>().mode = VehicleCameraController.Mode.SmoothFollow;
        Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.distance = 16.84f;
        Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.height = 9.5f;


        playerCars.SetActive(true);
        StartCoroutine(activeCarControl(.5f));
    }

    IEnumerator activeCarControl(float wait)
    {
        yield return new WaitForSeconds(wait);
        UIManager.Instance.activatingCarControls(true);
        activateConveyerBelt(false);
    }

    /// <summary>
    /// Runs once per second through InvokeRepeating. Starting from 120, it counts down through 0 to
    /// -1 and shows the timeout panel on the next call, 121 seconds after the first.
    /// </summary>
    public void checkTimer()
    {
        if (gamePlayTimer < 0f)
        {
            CancelInvoke("checkTimer");
            gamePlayTimer = 0;
            UIManager.Instance.activatingPanels((int)InGamePanels.TimeoutPanel);
        }
        else
        {
            gamePlayTimer--;
            UIManager.Instance.setGamePlayTimer(gamePlayTimer);
        }

    }
    public void levelComplete()
    {
        // Levels below 10 hand the camera to the orbiting CamRotating and show the result after 5
        // seconds; later levels show it at once.
        if (Level.levelNumber < 10)
        {


            Camera.main.GetComponent<VehicleCameraController>().enabled = false;
            Camera.main.GetComponent<CamRotating>().enabled = true;
            Invoke("levelComp", 5f);
        }
        else
            levelComp();
    }

    void levelComp()
    {
        if (Level.levelNumber >= 11)
            UIManager.Instance.activatingPanels((int)InGamePanels.GameCompletePanel);
        else
        {
            UIManager.Instance.activatingPanels((int)InGamePanels.LevelCompletePanel);
            // Unlocks a level only when the saved progress is at or below the current level. For
            // example, finishing level 3 with 3 saved stores 4, while replaying level 1 with 3
            // saved leaves it unchanged.
            if (PlayerPrefs.GetInt("Levels") <= Level.levelNumber && Level.levelNumber < 11)
                PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt("Levels") + 1);
            SoundManager.instance.soundEffectPlay(SoundManager.instance.levelComplete);
        }


    }
}
