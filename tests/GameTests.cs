/*
 * xUnit checks build a fresh scene for each test with Program.loadScene. They drive it by calling
 * GameManager methods, sending OnTriggerStay by hand or running simulated frames, then assert
 * which children are active and which scripts are enabled. Parallel runs are turned off because
 * the scene, the Engine lists, Time, PlayerPrefs and the static instance fields are shared by the
 * whole process, and each test relies on loadScene clearing what the last one left. Children are
 * picked by index, so the child order laid out in loadScene is part of what is tested.
 */
using System.Linq;
using UnityEngine;
using EVP;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameObject child(GameObject parent, int index)
    {
        return parent.transform.GetChild(index).gameObject;
    }

    /// <summary>
    /// Indexes of the children whose own active flag is set; unlike Program.shown, this gives
    /// positions, not names.
    /// </summary>
    static int[] shown(GameObject parent)
    {
        return Enumerable.Range(0, parent.transform.childCount).Where(i => child(parent, i).activeSelf).ToArray();
    }

    /// <summary>
    /// Moves the belt to the stop's position plus offset on z and sends a single OnTriggerStay,
    /// leaving the stop to judge the distance.
    /// </summary>
    static void touch(GameManager game, GameObject stop, float offset)
    {
        game.conveyerBelt.transform.position = stop.transform.position + new Vector3(0, 0, offset);
        stop.SendMessage("OnTriggerStay", game.conveyerBelt.GetComponent<Collider>());
    }

    /// <summary>
    /// Rows are level, body, the stop the belt sits on and the one active stop: level 8 puts the
    /// belt on stop 2 of body 1 with stop 4 active, skipping stop 3, while at level 5 the belt's
    /// own stop 0 stays active.
    /// </summary>
    [Theory]
    [InlineData(3, 0, 3, 4)]
    [InlineData(5, 1, 0, 0)]
    [InlineData(7, 1, 1, 2)]
    [InlineData(8, 1, 2, 4)]
    public void levelStartPlacesBeltAtPreviousStopWithOnlyNextStopActive(int level, int body, int beltAt, int nextStop)
    {
        GameManager game = loadScene(level);
        Assert.Equal(game.levelTimer[level], game.gamePlayTimer);
        Assert.Equal(child(game.ConveyerStops[body], beltAt).transform.position, game.conveyerBelt.transform.position);
        Assert.Equal(new[] { nextStop }, shown(game.ConveyerStops[body]));
        Assert.Equal(new[] { body }, shown(game.machineContainer));
        // Roller 0 plus roller 1 + body, so rollers 0 and 2 on body 1.
        Assert.Equal(new[] { 0, 1 + body }, shown(game.conveyerBelt.gameObject));
    }

    [Fact]
    public void lastLevelFollowsPlayerCarsThenShowsCarControls()
    {
        GameManager game = loadScene(11);
        VehicleCameraController follow = Camera.main.GetComponent<VehicleCameraController>();
        Assert.Equal(game.playerCars.transform, follow.target);
        Assert.Equal(9.5f, follow.smoothFollowSettings.height);
        // Car controls are expected within 0.6 s of simulated time.
        runFrames(0.6f);
        Assert.True(UIManager.Instance.carControls.activeSelf);
        Assert.False(game.conveyerBelt.enabled);
        game.activatingParking(true);
        // Parking was added disabled in loadScene, so this checks that activatingParking turns it
        // on.
        Assert.True(game.parking.enabled);
    }

    [Fact]
    public void conveyerBeltMovesWithSliderWithinClamp()
    {
        ConveyerBelt belt = loadScene(0).conveyerBelt;
        AudioSource motor = SoundManager.instance.soundEffects[1];
        Assert.True(UIManager.Instance.conveyerBeltControls.activeSelf);
        belt.slider.value = 1;
        belt.setThrottleInput();
        Assert.True(motor.isPlaying);
        Engine.Frame(0.1f);
        // Speed 10 over one 0.1 s frame is 1 unit, and z 29 is expected to three decimal places.
        Assert.Equal(29, belt.transform.position.z, 3);
        belt.transform.position = new Vector3(0, 0, -111);
        Engine.Frame(0.1f);
        // Far out, at -111, the expected move shrinks to about 0.39 and is compared exactly.
        Assert.Equal(-111.3891f, belt.transform.position.z);
        belt.sliderPointerUp();
        belt.setThrottleInput();
        Assert.False(motor.isPlaying);
        // Disabling the belt is expected to hide its controls and switch the camera to MouseOrbit.
        belt.enabled = false;
        Assert.False(UIManager.Instance.conveyerBeltControls.activeSelf);
        Assert.Equal(VehicleCameraController.Mode.MouseOrbit, Camera.main.GetComponent<VehicleCameraController>().mode);
    }

    /// <summary>
    /// Level 3 uses machine 0 and prop child 1; level 4 uses machine 1 and prop child 0.
    /// </summary>
    [Theory]
    [InlineData(3, 0, 1)]
    [InlineData(4, 1, 0)]
    public void stationArrivalStopsBeltAndStartsMachineOnBusPartChild(int level, int machine, int taskNumber)
    {
        GameManager game = loadScene(level);
        game.upgradeVehicle();
        driveToStop(game);
        Assert.False(game.conveyerBelt.enabled);
        Assert.Empty(shown(game.ConveyerStops[0]));
        // Arrival is expected to move the task from the level number to the next one, for example
        // from 3 to 4.
        Assert.Equal(level + 1, game.currentTask);
        Assert.True(game.machines[machine].GetComponent<MachineMovement>().enabled);
        GameObject[] attachPart = game.machines[machine].GetComponent<MachineMovement>().attachPart;
        Assert.Equal(child(game.busProp.gameObject, taskNumber), attachPart[taskNumber]);
        Assert.True(attachPart[taskNumber].GetComponent<ShaderValueSet>().enabled);
        // Only the prop for this task lights up; the other child of the bus part keeps its
        // ShaderValueSet disabled.
        Assert.False(child(game.busProp.gameObject, 1 - taskNumber).GetComponent<ShaderValueSet>().enabled);
    }

    [Fact]
    public void paintAndSteamStopsStartTheirTasks()
    {
        // At level 5 the belt starts on stop 0 of set 1, the paint stop, which is also the active
        // stop.
        GameManager game = loadScene(5);
        driveToStop(game);
        Assert.True(child(game.ConveyerStops[1], 0).GetComponent<ConveyerStop>().paintPanel.activeSelf);
        Assert.True(Object.FindObjectOfType<PaintTaskController>().enabled);
        GameObject steamStop = child(game.ConveyerStops[1], 3);
        touch(game, steamStop, 0);
        Assert.True(steamStop.GetComponent<ConveyerStop>().steamMachine.GetComponent<PaintDryer>().enabled);
    }

    /// <summary>
    /// Level 3 with the belt 0.3 off stop 4, and level 11 with it exactly on, must both leave the
    /// belt running and the task unchanged.
    /// </summary>
    [Theory]
    [InlineData(3, 0.3f)]
    [InlineData(11, 0)]
    public void stationIgnoresBeltFarAwayOrOnLastLevel(int level, float offset)
    {
        GameManager game = loadScene(level);
        touch(game, child(game.ConveyerStops[0], 4), offset);
        Assert.True(game.conveyerBelt.enabled);
        Assert.Equal(level, game.currentTask);
    }

    [Fact]
    public void machineStartOnLevelTenAttachesBodyAndSkipsWaterTask()
    {
        GameManager game = loadScene(10);
        game.upgradeVehicle();
        Assert.Null(game.activatingWaterTask);
        driveToStop(game);
        Assert.Equal(game.buildVehicle.currentBody, game.machines[0].GetComponent<MachineMovement>().attachPart[0]);
        // Part 6 is the last of the seven parts of body 1.
        Assert.Equal(child(child(game.busProps.currentBusPart, 6), 0), game.activatingParts.currentPart);
    }

    [Fact]
    public void machineStartEnablesTyreMachine()
    {
        GameManager game = loadScene(2);
        game.upgradeVehicle();
        driveToStop(game);
        Assert.True(game.machines[2].GetComponent<TyreMachine>().enabled);
    }

    /// <summary>
    /// Rows are level, body and the one bus part shown: level 7 shows part 2 of body 1.
    /// </summary>
    [Theory]
    [InlineData(3, 0, 3)]
    [InlineData(5, 1, 0)]
    [InlineData(7, 1, 2)]
    [InlineData(8, 1, 4)]
    public void busSidePropShowsOnlyTheLevelsPart(int level, int body, int part)
    {
        GameManager game = loadScene(level);
        game.activatingBusSideProp();
        Assert.Equal(new[] { body }, shown(game.busProps.gameObject));
        Assert.Equal(new[] { part }, shown(game.busProps.busParts[body]));
        Assert.True(game.busProp.enabled);
    }

    /// <summary>
    /// Levels 6 and 7 both map to task 2 of body 1 and level 9 to task 5; parts 0 through task are
    /// expected to be shown.
    /// </summary>
    [Theory]
    [InlineData(3, 0, 3)]
    [InlineData(5, 1, 0)]
    [InlineData(6, 1, 2)]
    [InlineData(7, 1, 2)]
    [InlineData(9, 1, 5)]
    public void vehicleBuildShowsPartsUpToMappedTask(int level, int body, int task)
    {
        GameManager game = loadScene(level);
        game.upgradeVehicle();
        Assert.Equal(new[] { body }, shown(game.buildVehicle.gameObject));
        Assert.Equal(Enumerable.Range(0, task + 1), shown(game.buildVehicle.currentBody));
        // The part's first script is ActivatingParts, or ActivatingWaterTask for body 1 part 2, so
        // whichever it is must be enabled.
        Assert.True(child(game.buildVehicle.currentBody, task).GetComponent<MonoBehaviour>().enabled);
    }

    [Fact]
    public void waterDipCopiesUpperBodyAndHandsMachineBothBodies()
    {
        GameManager game = loadScene(7);
        game.upgradeVehicle();
        ActivatingWaterTask water = game.activatingWaterTask;
        GameObject upperBody = water.waterDip.distObject;
        // The water task is expected to place a copy of the upper body at the same position.
        Assert.Equal(upperBody.transform.position, water.tempUpperBody.transform.position);
        Assert.True(water.waterDip.enabled);
        Assert.False(water.nextStation.activeSelf);
        // Just over one second; after it, child 1 of the upper body, which loadScene did not
        // create, carries the Highlight material.
        runFrames(1.02f);
        Assert.Equal("Materials/Highlight", child(upperBody, 1).GetComponent<MeshRenderer>().material.name);
        driveToStop(game);
        Assert.Equal(new[] { upperBody, water.tempUpperBody }, game.machines[0].GetComponent<MachineMovement>().attachPart);
        water.enablePointerOnConveyerBelt();
        Assert.False(child(upperBody, 1).activeSelf);
        water.enableNextStationAndProps();
        Assert.True(game.conveyerBelt.enabled);
        Assert.True(water.nextStation.activeSelf);
    }

    [Fact]
    public void timerCountsDownThenShowsTimeout()
    {
        GameManager game = loadScene(0);
        game.InvokeRepeating("checkTimer", 0, 1);
        // checkTimer falls due at 0 s and 1 s, and by 1.01 s both calls have run, so 60 is
        // expected to read 0:58.
        runFrames(1.01f);
        Assert.Equal("0:58", UIManager.Instance.gamePlayTimerText.text);
        game.gamePlayTimer = 0;
        // Further calls with the timer at 0 are expected to show the timeout panel, and one more
        // second must leave the timer at 0, not below.
        runFrames(2);
        Assert.True(UIManager.Instance.panels[(int)InGamePanels.TimeoutPanel].activeSelf);
        runFrames(1);
        Assert.Equal(0, game.gamePlayTimer);
    }

    [Fact]
    public void levelCompleteRotatesCameraThenUnlocksNextLevelOnce()
    {
        // PlayerPrefs outlives loadScene because Engine.Clear leaves it alone, so this value
        // carries into the new scene.
        PlayerPrefs.SetInt("Levels", 3);
        GameManager game = loadScene(3);
        game.levelComplete();
        Assert.True(Camera.main.GetComponent<CamRotating>().enabled);
        // The panel is expected after 4.9 s but by 5.1 s.
        runFrames(4.9f);
        Assert.DoesNotContain(UIManager.Instance.panels, panel => panel.activeSelf);
        runFrames(0.2f);
        Assert.True(UIManager.Instance.panels[(int)InGamePanels.LevelCompletePanel].activeSelf);
        Assert.Equal(SoundManager.instance.levelComplete, SoundManager.instance.oneShotSource.clip);
        game.levelComplete();
        runFrames(5.1f);
        // A second levelComplete still leaves 4: the unlock from 3 happens only once.
        Assert.Equal(4, PlayerPrefs.GetInt("Levels"));
    }

    [Theory]
    [InlineData(10, InGamePanels.LevelCompletePanel)]
    [InlineData(11, InGamePanels.GameCompletePanel)]
    public void levelCompleteOnLastTwoLevelsShowsPanelAtOnce(int level, InGamePanels panel)
    {
        // No frames run: on levels 10 and 11 the panel is expected at once.
        loadScene(level).levelComplete();
        Assert.Equal(UIManager.Instance.panels[(int)panel], Assert.Single(UIManager.Instance.panels, shownPanel => shownPanel.activeSelf));
    }

    [Fact]
    public void rewardedVideoGivesMoreTimeOnlyWithPluginInitialized()
    {
        GameManager game = loadScene(0);
        // No frames run before these checks, so the reward must arrive within showRewardedVideo.
        game.showRewardedVideo();
        Assert.True(UIManager.Instance.panels[(int)InGamePanels.DoubleGamePlayLevelCompletePanel].activeSelf);
        Assert.Equal(SoundManager.instance.inAppSuccess, SoundManager.instance.oneShotSource.clip);
        runFrames(0.1f);
        Assert.Equal(119, game.gamePlayTimer);
        // The flag is static; PluginsInitialization sets it back to true on the next loadScene.
        PluginsInitialization.isPluginInitialized = false;
        game.showRewardedVideo();
        Assert.Equal(119, game.gamePlayTimer);
    }

    [Fact]
    public void arrowFallsFromUpperLimitAndTurns()
    {
        loadScene(0);
        Transform arrow = Object.FindObjectOfType<ArrowAnimation>().transform;
        // One 0.5 s frame is expected to take the arrow from the upper limit 3 down to 2.5 and
        // turn it.
        Engine.Frame(0.5f);
        Assert.Equal(2.5f, arrow.position.y);
        Assert.NotEqual(1, arrow.rotation.w);
        Engine.Frame(0.6f);
        Engine.Frame(0.5f);
        Assert.Equal(2.5f, arrow.position.y);
    }

    [Fact]
    public void camRotatingCirclesTargetAtConstantDistance()
    {
        loadScene(0);
        CamRotating rotating = Camera.main.GetComponent<CamRotating>();
        rotating.enabled = true;
        Vector3 start = rotating.transform.position, target = rotating.target.transform.position;
        runFrames(1);
        Assert.NotEqual(start, rotating.transform.position);
        Assert.Equal(Vector3.Distance(start, target), Vector3.Distance(rotating.transform.position, target), 3);
    }

    [Theory]
    [InlineData(6, true)]
    [InlineData(5, false)]
    public void weldingShowsOnlyOnLevelSix(int level, bool shownOnLevel)
    {
        loadScene(level);
        // Elsewhere HideWelding is expected to be gone: FindObjectOfType returns null for
        // destroyed or inactive objects.
        Assert.Equal(shownOnLevel, Object.FindObjectOfType<HideWelding>() != null);
    }
}
