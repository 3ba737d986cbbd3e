// The engine's part for the gameplay scene: the objects, components and wired fields that Unity's
// scene file would hold, and the contacts that its physics would report. The scripts do the rest.
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameplayScene
{
    /// <summary>Build index of the gameplay scene: menu 0, vehicle picker 1, level menu 2.</summary>
    public const int Index = 3;
    public static GameplayScene current;

    public readonly InGameUI ui;
    public readonly GameObject player, blade, bonus;
    public readonly ParkingScript parking;
    public readonly Slider bladeSlider;
    readonly AudioClip clip = new AudioClip();

    /// <summary>Stores the level as the level menu would and loads the gameplay scene.</summary>
    public static GameplayScene Load(int level)
    {
        PlayerPrefs.SetInt("Level", level);
        Engine.sceneBuilder = index => current = index == Index ? new GameplayScene() : null;
        Application.LoadLevel(Index);
        Engine.Frame();
        return current;
    }

    GameplayScene()
    {
        Box("Ground", null, null, new Vector3(0, -0.5f, 0), new Vector3(2000, 1, 2000));
        GameObject gameUI = Make("GameUI", null);
        gameUI.tag = "GameUI";
        ui = gameUI.AddComponent<InGameUI>();
        ui.aud = gameUI.AddComponent<AudioSource>();
        ui.clp = ui.typer = ui.star = ui.failure = ui.success = clip;
        ui.rcccan = Make("RCC canvas", gameUI.transform);
        ui.rcccan.AddComponent<Canvas>();
        ui.TimeRemaining = Make("Time", gameUI.transform).AddComponent<Text>();
        ui.LevelScore = Make("Score", gameUI.transform).AddComponent<Text>();
        ui.loading = Make("Loading", gameUI.transform, false);
        ui.startDiaanim = Dialog("Start dialog", gameUI);
        ui.Pauseanim = Dialog("Pause dialog", gameUI);
        ui.timeupAnim = Dialog("Time up dialog", gameUI);
        ui.damegedanim = Dialog("Damaged dialog", gameUI);
        ui.sucessDiaAnim = Dialog("Success dialog", gameUI);
        bladeSlider = Make("Blade slider", gameUI.transform).AddComponent<Slider>();
        ui.UIExtras = new[] { bladeSlider.gameObject, Make("Joysticks", gameUI.transform) };
        ui.Leveltexts = new GameObject[8];
        ui.Levelsdata = new GameObject[8];
        ui.spawns = new Transform[8];
        for (int k = 0; k < 8; k++)
        {
            ui.Leveltexts[k] = Make("Level " + (k + 3) + " text", gameUI.transform, false);
            ui.Levelsdata[k] = Make("Level " + (k + 3) + " data", null, false);
            ui.spawns[k] = Make("Spawn " + (k + 3), null).transform;
            ui.spawns[k].position = new Vector3(k * 100, 1, 0);
        }

        player = Make("Bulldozer", null, false);
        player.tag = "Player";
        ui.Cars = new[] { player };
        player.AddComponent<AudioSource>();
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        BulldozerControls controls = player.AddComponent<BulldozerControls>();
        controls.clp = clip;
        controls.Lever = Make("Lever", player.transform);
        controls.levermin = 330;
        controls.levermax = 30;
        controls.Blade = blade = Make("Blade", player.transform);
        controls.blademin = 340;
        controls.blademax = 20;
        controls.cam = Make("Cab camera", player.transform, false);
        blade.AddComponent<BoxCollider>();
        blade.AddComponent<ArrowScript>();
        blade.AddComponent<BullScript>();
        BulldozerAnim anim = player.AddComponent<BulldozerAnim>();
        anim.Sli = bladeSlider;
        anim.cam2 = Make("Blade camera", player.transform, false);
        parking = player.AddComponent<ParkingScript>();
        parking.aud = player.GetComponent<AudioSource>();
        parking.clp = parking.diamond = clip;
        parking.parkslider = Make("Park slider", gameUI.transform, false);
        parking.parkslider.AddComponent<Slider>().value = 100;
        parking.carcanvas = Make("Car canvas", gameUI.transform);
        parking.carcanvas.AddComponent<Canvas>();
        parking.anim = Dialog("Objective dialog", gameUI);
        parking.instruction = Make("Instruction", gameUI.transform, false);
        parking.charcan = Make("Passenger canvas", gameUI.transform).AddComponent<Canvas>();
        parking.charcan.enabled = false;
        parking.charcam = Make("Passenger camera", null, false);
        parking.objectivetext = Make("Objective", gameUI.transform).AddComponent<Text>();
        parking.parkings = new GameObject[0];
        bonus = Box("Bonus", "Bonus", null, new Vector3(0, 1, -20), new Vector3(1, 1, 1)).gameObject;

        int level = PlayerPrefs.GetInt("Level");
        if (level < 3 || level > 10)
        {
            return;
        }
        Transform data = ui.Levelsdata[level - 3].transform;
        Vector3 at = ui.spawns[level - 3].position;
        for (int j = 1; j <= 2; j++)
        {
            Vector3 spot = at + new Vector3(0, -1, 20 * j);
            switch (level)
            {
                case 3: case 10: case 5:
                    GameObject target = Make((level == 5 ? "Pillar " : "Stone ") + j, data);
                    target.tag = level == 5 ? "pillar" : "Stone";
                    Box("Cube", "cube", target.transform, spot + new Vector3(0, 1, 0), new Vector3(1, 1, 1));
                    break;
                case 4:
                    Box("Box " + j, "box", data, spot + new Vector3(0, 1, 0), new Vector3(1, 1, 1)).gameObject.AddComponent<BoxLevel>();
                    break;
                case 8:
                    BoxCollider patch = Box("Patch " + j, "asphalt", data, spot, new Vector3(4, 0.1f, 4));
                    patch.gameObject.AddComponent<MeshRenderer>();
                    Make("New asphalt", patch.transform).AddComponent<MeshRenderer>().enabled = false;
                    break;
            }
        }
        if (level == 4)
        {
            Box("Container", "container", data, at + new Vector3(10, 0, 0), new Vector3(4, 2, 4));
        }
        if (level == 6 || level == 7 || level == 9)
        {
            // A ride is a pick-up spot and a drop-off spot; ParkingScript opens each after the last.
            int rides = level == 9 ? 2 : 1;
            parking.parkings = new GameObject[2 * rides];
            for (int k = 0; k < 2 * rides; k++)
            {
                BoxCollider spot = Box("Spot " + (k + 1), "Parking", data, at + new Vector3(0, -0.95f, 20 * (k + 1)), new Vector3(4, 0.1f, 4));
                spot.gameObject.SetActive(k == 0);
                parking.parkings[k] = spot.gameObject;
                ParkingIndex index = spot.gameObject.AddComponent<ParkingIndex>();
                index.indexofparking = k % 2 == 0 ? 1 : 2;
                Box("Point", "character park", spot.transform, spot.transform.position + new Vector3(3, 1, 0), new Vector3(1, 2, 1))
                    .gameObject.AddComponent<CharacterPark>();
                BoxCollider passenger = Box("Passenger " + (k / 2 + 1), "passenger", spot.transform, spot.transform.position + new Vector3(8, 1, 4), new Vector3(1, 2, 1));
                passenger.gameObject.AddComponent<LookAtTarget>();
                // The waiting passenger starts walking when the car parks; the one dropped off walks
                // as soon as Parked shows it.
                passenger.gameObject.AddComponent<CharacterMoveClass>().enabled = index.indexofparking == 2;
                if (index.indexofparking == 2)
                {
                    index.passenger = passenger.gameObject;
                    passenger.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>One frame, then the trigger that physics reports when a passenger reaches its point.</summary>
    public void Step()
    {
        Engine.Frame();
        GameObject point = GameObject.FindGameObjectWithTag("character park");
        if (point == null)
        {
            return;
        }
        foreach (GameObject passenger in GameObject.FindGameObjectsWithTag("passenger"))
        {
            if (Vector3.Distance(passenger.transform.position, point.transform.position) < 0.5f)
            {
                point.SendMessage("OnTriggerEnter", passenger.GetComponent<BoxCollider>());
            }
        }
    }

    /// <summary>Steps until the condition holds, at most the given seconds of game time.</summary>
    public bool StepUntil(Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame < seconds / Engine.frameTime && !condition(); frame++)
        {
            Step();
        }
        return condition();
    }

    /// <summary>Steps for the given seconds of game time.</summary>
    public void Wait(float seconds) => StepUntil(() => false, seconds);

    /// <summary>Drives the bulldozer onto a point, a second of game time.</summary>
    public void DriveTo(Vector3 position)
    {
        player.transform.position = new Vector3(position.x, 1, position.z);
        Wait(1);
    }

    /// <summary>What physics reports when the blade meets a collider: only a lowered blade's collider is armed.</summary>
    public void BladeMeets(GameObject other)
    {
        if (blade.GetComponent<BoxCollider>().enabled)
        {
            blade.SendMessage("OnTriggerEnter", other.GetComponent<BoxCollider>());
        }
    }

    static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    static BoxCollider Box(string name, string tag, Transform parent, Vector3 position, Vector3 size)
    {
        GameObject made = Make(name, parent);
        made.tag = tag ?? made.tag;
        made.transform.position = position;
        BoxCollider box = made.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    static Animator Dialog(string name, GameObject gameUI) => Make(name, gameUI.transform).AddComponent<Animator>();
}
