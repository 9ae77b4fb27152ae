// The start, in place of Unity, the host that loads these scripts: it lays out the scene and plays a level.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class Program
{
    /// <summary>
    /// Root that make hangs objects under by default; it stays inactive while loadScene wires
    /// fields, so no script wakes early.
    /// </summary>
    static GameObject scene;

    /// <summary>
    /// Hangs the new object under parent or, if parent is null, under the scene root; child order
    /// is creation order, which the GetChild lookups below and the tests rely on.
    /// </summary>
    static GameObject make(string name, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = (parent ?? scene).transform;
        return obj;
    }

    /// <summary>
    /// Sets enabled before anything runs; in the stub a disabled script still gets Awake when its
    /// object activates, but no OnEnable.
    /// </summary>
    static T add<T>(GameObject obj, bool enabled = true) where T : Behaviour, new()
    {
        T script = obj.AddComponent<T>();
        script.enabled = enabled;
        return script;
    }

    // Every object that the scripts point to, built inactive, then activated as a scene load would.
    public static GameManager loadScene(int level)
    {
        // Destroys the previous scene, drops pending invokes and coroutines and resets the clock,
        // so each test can load afresh.
        Engine.Clear();
        // Set before activation, so scripts that read it on wake see this level.
        Level.levelNumber = level;
        scene = new GameObject("Scene");
        scene.SetActive(false);

        GameObject cam = make("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 5, -10);
        add<Camera>(cam);
        add<VehicleCameraController>(cam);
        // Starts disabled; the level-complete test expects levelComplete to enable it.
        CamRotating camRotating = add<CamRotating>(cam, false);

        UIManager ui = add<UIManager>(make("Canvas"));
        // One hidden panel per InGamePanels value, named after it, so panels[(int)panel] finds it.
        ui.panels = new GameObject[4];
        for (int i = 0; i < ui.panels.Length; i++)
        {
            ui.panels[i] = make(((InGamePanels)i).ToString(), ui.gameObject);
            ui.panels[i].SetActive(false);
        }
        ui.conveyerBeltControls = make("ConveyerBeltControls", ui.gameObject);
        ui.carControls = make("CarControls", ui.gameObject);
        ui.carControls.SetActive(false);
        ui.gamePlayTimerText = add<Text>(make("Timer", ui.gameObject));

        SoundManager sound = add<SoundManager>(make("SoundManager"));
        // Two effect slots; the tests take slot 1 as the belt motor.
        sound.soundEffects = new[] { add<AudioSource>(sound.gameObject), add<AudioSource>(sound.gameObject) };
        sound.oneShotSource = add<AudioSource>(sound.gameObject);
        sound.inAppSuccess = new AudioClip();
        sound.levelComplete = new AudioClip();

        add<PluginsInitialization>(make("PluginsInitialization"));

        GameManager game = add<GameManager>(make("GameManager"));
        // One entry per level from 0 to 11, read by level: level 3 gets 70.
        game.levelTimer = new float[] { 60, 60, 70, 70, 80, 80, 90, 90, 100, 100, 110, 120 };
        game.playerCars = make("PlayerCars", game.gameObject);
        game.playerCars.SetActive(false);
        game.parking = add<Parking>(make("Parking"), false);

        GameObject belt = make("ConveyerBelt");
        belt.tag = "ConveyerBelt";
        game.conveyerBelt = add<ConveyerBelt>(make("Belt", belt));
        game.conveyerBelt.gameObject.AddComponent<Collider>();
        game.conveyerBelt.speed = 10;
        game.conveyerBelt.slider = add<Slider>(make("Slider", ui.conveyerBeltControls));
        // The level-start test expects roller 0 and roller 1 + body to be shown.
        for (int i = 0; i < 3; i++)
            make("Rollers" + i, game.conveyerBelt.gameObject);

        // One stop set per body; set c holds 6 + c stops at z = 30 - 10 * i, so set 0 spans 30 to
        // -20 and set 1 spans 30 to -30.
        game.ConveyerStops = new GameObject[2];
        for (int c = 0; c < 2; c++)
        {
            game.ConveyerStops[c] = make("ConveyerStops" + c);
            for (int i = 0; i < 6 + c; i++)
            {
                GameObject stop = make("Stop" + i, game.ConveyerStops[c]);
                stop.transform.position = new Vector3(0, 0, 30 - 10 * i);
                add<ConveyerStop>(stop);
            }
        }
        // Stop 0 of set 1, at z 30, gets the paint flags and a hidden panel that the paint test
        // expects to be shown after arrival.
        ConveyerStop paintStop = game.ConveyerStops[1].transform.GetChild(0).GetComponent<ConveyerStop>();
        paintStop.doubleTask = paintStop.isPaint = true;
        paintStop.paintPanel = make("PaintPanel", ui.gameObject);
        paintStop.paintPanel.SetActive(false);
        add<PaintTaskController>(make("PaintTaskController"), false);
        // Stop 3 of set 1, at z 0; its disabled PaintDryer is expected to be enabled once the belt
        // touches the stop.
        ConveyerStop steamStop = game.ConveyerStops[1].transform.GetChild(3).GetComponent<ConveyerStop>();
        steamStop.doubleTask = true;
        steamStop.steamMachine = make("SteamMachine");
        add<PaintDryer>(steamStop.steamMachine, false);

        game.machineContainer = make("Machines");
        // Group b serves body b, with DoubleArm, Lifter and TyreMachine as children 0, 1 and 2,
        // the values that machineNo = i % 3 takes below.
        for (int b = 0; b < 2; b++)
        {
            GameObject group = make("Machines" + b, game.machineContainer);
            add<MachineMovement>(make("DoubleArm", group), false).machineType = MachineType.DoubleArm;
            add<MachineMovement>(make("Lifter", group), false).machineType = MachineType.Lifter;
            add<TyreMachine>(make("TyreMachine", group), false);
        }

        game.buildVehicle = add<BuildVehicle>(make("Bus"));
        game.busProps = add<BusProps>(make("BusProps"));
        game.busProps.partNProps = new GameObject[2];
        game.busProps.busParts = new GameObject[2];
        // Body b gets 5 + 2 * b parts, so 5 and 7, each matched by a hidden BusProp under
        // busParts[b] whose taskNumber alternates 0, 1.
        for (int b = 0; b < 2; b++)
        {
            GameObject body = make("Body" + b, game.buildVehicle.gameObject);
            game.busProps.partNProps[b] = make("PartNProps" + b, game.busProps.gameObject);
            game.busProps.busParts[b] = make("BusParts" + b, game.busProps.partNProps[b]);
            for (int i = 0; i < 5 + 2 * b; i++)
            {
                GameObject part = make("Part" + i, body);
                BusProp busProp = add<BusProp>(make("BusPart" + i, game.busProps.busParts[b]), false);
                busProp.taskNumber = i % 2;
                busProp.gameObject.SetActive(false);
                // Body 1 part 2 gets no ActivatingParts and no props; it carries the
                // ActivatingWaterTask added below.
                if (b == 1 && i == 2)
                    continue;
                add<ActivatingParts>(part, false).machineNo = i % 3;
                for (int j = 0; j < 2; j++)
                    add<ShaderValueSet>(make("Prop" + j, busProp.gameObject), false);
            }
        }

        GameObject waterPart = game.buildVehicle.transform.GetChild(1).GetChild(2).gameObject;
        ActivatingWaterTask water = add<ActivatingWaterTask>(waterPart, false);
        GameObject upperBody = make("UpperBody", waterPart);
        upperBody.tag = "UpperBody";
        upperBody.transform.position = new Vector3(0, 2, 0);
        make("Pointer", upperBody);
        water.waterDip = add<WaterDip>(upperBody, false);
        // The water test expects this steam stop to be hidden during the dip and shown again after
        // enableNextStationAndProps.
        water.nextStation = steamStop.gameObject;

        camRotating.target = game.buildVehicle.gameObject;
        ArrowAnimation arrow = add<ArrowAnimation>(make("Arrow"));
        arrow.speed = 90;
        arrow.upperLimit = 3;
        arrow.lowerLimit = 2;
        add<HideWelding>(make("Welding"));

        // Activation walks the tree depth-first in creation order, giving each script Awake and
        // then, if enabled, OnEnable, so UIManager.Instance and SoundManager.instance are set
        // before GameManager wakes.
        scene.SetActive(true);
        return game;
    }

    // Pushes the slider and runs frames until the belt stops; OnTriggerStay goes to the active stop while the belt overlaps it.
    public static void driveToStop(GameManager game)
    {
        // Full slider, then setThrottleInput, the same steps the belt test uses to start the
        // motor.
        game.conveyerBelt.slider.value = 1;
        game.conveyerBelt.setThrottleInput();
        // At most 1000 frames of 0.02 s, which is 20 simulated seconds; the loop ends as soon as
        // the belt is disabled on arrival.
        for (int frame = 0; frame < 1000 && game.conveyerBelt.enabled; frame++)
        {
            // Overlap is taken as a distance under 1 between stop and belt; stops that are
            // inactive in the hierarchy are passed over.
            foreach (GameObject stop in game.conveyerBeltIniPos)
                if (stop.activeInHierarchy && Vector3.Distance(stop.transform.position, game.conveyerBelt.transform.position) < 1)
                    stop.SendMessage("OnTriggerStay", game.conveyerBelt.GetComponent<Collider>());
            Engine.Frame(0.02f);
        }
    }

    /// <summary>
    /// Runs whole 0.02 s frames until seconds is reached, about 50 per second; invokes falling due
    /// inside that span fire.
    /// </summary>
    public static void runFrames(float seconds)
    {
        for (float time = 0; time < seconds; time += 0.02f)
            Engine.Frame(0.02f);
    }

    /// <summary>
    /// Names of the direct children whose own active flag is set, comma-joined; a child under a
    /// hidden parent still counts.
    /// </summary>
    static string shown(GameObject parent)
    {
        return string.Join(", ", Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject).Where(obj => obj.activeSelf));
    }

    public static void Main(string[] args)
    {
        // The level comes from the first argument, default 0; a non-number makes int.Parse throw.
        int level = args.Length > 0 ? int.Parse(args[0]) : 0;
        GameManager game = loadScene(level);
        game.InvokeRepeating("checkTimer", 0, 1);
        if (level == 11)
        {
            runFrames(1);
            VehicleCameraController follow = Camera.main.GetComponent<VehicleCameraController>();
            Console.WriteLine("Camera target: " + follow.target.gameObject + ", mode: " + follow.mode + "; car controls: " + shown(UIManager.Instance.gameObject));
        }
        else
        {
            game.upgradeVehicle();
            Console.WriteLine("Vehicle parts shown: " + shown(game.buildVehicle.currentBody) + "; belt at z " + game.conveyerBelt.transform.position.z + ", active stop: " + shown(game.conveyerBeltPosContainer));
            driveToStop(game);
            Console.WriteLine("Belt stopped at z " + game.conveyerBelt.transform.position.z + "; current task " + game.currentTask + "; bus part shown: " + shown(game.busProps.currentBusPart));
            // The Object bool conversion is false for null and for destroyed objects.
            if (game.currentMachine)
                Console.WriteLine("Machine active: " + game.currentMachine + ", attachPart: " + string.Join(", ", game.currentMachine.GetComponent<MachineMovement>()?.attachPart ?? new GameObject[0]));
            game.upgradeVehicle();
            Console.WriteLine("Vehicle parts shown: " + shown(game.buildVehicle.currentBody));
        }
        game.levelComplete();
        // Just over 5 s: the level-complete test sees the panel at 5.1 s but not at 4.9 s.
        runFrames(5.1f);
        Console.WriteLine("Shown: " + shown(UIManager.Instance.gameObject) + "; time left " + UIManager.Instance.gamePlayTimerText.text + "; levels unlocked: " + PlayerPrefs.GetInt("Levels"));
    }
}
