// The scenes, built as the engine would load them: just the objects, components and inspector
// values the scripts read, under the names the code uses. Texts and numbers are placeholders.
using System;
using System.Linq;
using Greyman;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Stuff and StuffCount run in parallel: Shirts 3 items, Pents 3, Tie 2, Shoes 2, Hats 4. The
    /// player's outfit groups, the shop's items, the shop buttons and the GameManager price arrays
    /// all use these same counts.
    /// </summary>
    static readonly string[] Stuff = { "Shirts", "Pents", "Tie", "Shoes", "Hats" };
    static readonly int[] StuffCount = { 3, 3, 2, 2, 4 };

    /// <summary>
    /// Called by the scene manager while a scene loads; a name not listed here builds nothing,
    /// leaving the scene empty.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Main Menu":
                MainMenu();
                break;
            case "LevelSelection":
                LevelSelection();
                break;
            case "GamePlayMain":
                GamePlayMain();
                break;
            case "Test":
            case "NativeAdScene":
            case "RewardedVideoAdScene":
                Obj("admobdemo").AddComponent<admobdemo>();
                break;
        }
    }

    /// <summary>
    /// The object is parented first and its active flag set afterwards; a null parent leaves it at
    /// the root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Positions passed here are world positions, which is why children of the car at z -20 carry
    /// that z too.
    /// </summary>
    static GameObject Obj(string name, Transform parent, Vector3 position, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.transform.position = position;
        return go;
    }

    static Text Label(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// The collider keeps its default size of one unit on each side; the tag decides whether
    /// scripts treat it as a Trigger.
    /// </summary>
    static GameObject Trigger(string name, Transform parent, Vector3 position, string tag = "Untagged")
    {
        GameObject go = Obj(name, parent, position);
        go.AddComponent<BoxCollider>();
        go.tag = tag;
        return go;
    }

    // A parent whose children are the items 0 to count - 1.
    static Transform Group(string name, Transform parent, int count, bool active = false)
    {
        // Children are named "0", "1" and so on, so child index, name and item number agree; they
        // start hidden unless active is true.
        Transform group = Obj(name, parent).transform;
        for (int i = 0; i < count; i++)
        {
            Obj(i.ToString(), group, active);
        }
        return group;
    }

    static void MainMenu()
    {
        // The loading screen starts hidden, and its text sits under it, so the text shows only
        // while the loading screen does.
        GameObject go = Obj("Menu");
        // The clip's name is what show prints, which makes the click visible in the output.
        go.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
        Menu menu = go.AddComponent<Menu>();
        menu.loading = Obj("loading", null, false);
        menu.LoadingText = Label("LoadingText", menu.loading.transform);
        menu.CashText = Label("CashText", null);
    }

    static void LevelSelection()
    {
        LevelSelection selection = Obj("LevelSelection").AddComponent<LevelSelection>();
        selection.levels = Obj("levels").transform;
        Transform buttons = Obj("Buttons", selection.levels).transform;
        // Ten buttons Level0 to Level9, all starting non-interactable.
        for (int i = 0; i < 10; i++)
        {
            Obj("Level" + i, buttons).AddComponent<Button>().interactable = false;
        }
        // Only one task text is given.
        selection.tasks = new[] { "Wake up and get dressed for duty." };
        selection.loading = Obj("loading", null, false);
        selection.LoadingText = Label("LoadingText", selection.loading.transform);
        selection.CashText = Label("CashText", null);
        selection.description = Label("description", null);
    }

    static void GamePlayMain()
    {
        GameManager gm = Obj("GameManager").AddComponent<GameManager>();
        // Each array has ten entries, one per level index 0 to 9.
        gm.TaskInfo = Enumerable.Range(0, 10).Select(i => "Brief of level " + i).ToArray();
        gm.ObjectiveTasks = Enumerable.Range(0, 10).Select(i => "Objective of level " + i).ToArray();
        // Level i gets 120 + 10·i seconds: level 0 has 120, level 3 has 150, level 9 has 210.
        gm.times = Enumerable.Range(0, 10).Select(i => 120f + 10 * i).ToArray();
        // Each price array is as long as its StuffCount entry: item i of a category costs entry i,
        // so Hats item 2 costs 300 and the first two shirts are free.
        gm.ShirtsPrices = new[] { 0, 0, 500 };
        gm.PentsPrices = new[] { 0, 0, 400 };
        gm.TiePrices = new[] { 0, 300 };
        gm.ShoesPrices = new[] { 0, 350 };
        gm.HatsPrices = new[] { 200, 250, 300, 350 };

        // Level i: child 0 the player's spawn, child 1 the car's.
        gm.levels = Obj("levels").transform;
        // Ten hidden levels; level i puts the player spawn at x = 10·i and the car spawn 5 further
        // along z, so level 2 gives (20, 0, 0) and (20, 0, 5).
        for (int i = 0; i < 10; i++)
        {
            Transform level = Obj("Level" + i, gm.levels, false).transform;
            Obj("PlayerSpawn", level, new Vector3(10 * i, 0, 0));
            Obj("CarSpawn", level, new Vector3(10 * i, 0, 5));
        }

        Player(gm);
        Cars(gm);
        Ui(gm);
        gm.playerCam = Obj("playerCam").transform;
        gm.MiniMap = Obj("MiniMap").transform;
        Obj("MapCanvas", gm.MiniMap).AddComponent<MapCanvasController>().playerTransform = gm.Player;
        gm.Indicator = Obj("Indicator").AddComponent<OffScreenIndicator>();
        gm.TimeLtlineController = Obj("TimeLtlineController").transform;
        gm.TimeLtlineController.gameObject.AddComponent<TimelineController>();
        // One hidden child per Cutscene name in declaration order, so each child's index equals
        // its enum value, which TimelineController.Play relies on.
        foreach (string cutscene in Enum.GetNames(typeof(Cutscene)))
        {
            Obj(cutscene, gm.TimeLtlineController, false);
        }

        // The world, switched on by GameManager.Awake.
        gm.Env = Obj("Env", null, false);
        Transform env = gm.Env.transform;
        // The door keeps the default tag and has an animator.
        Trigger("Door", env, new Vector3(5, 0, 10)).AddComponent<Animator>();
        foreach (string name in new[] { "Reach", "ReachLvl8", "CarStopLvl9" })
        {
            // These three triggers share one spot and keep the default tag.
            Trigger(name, env, new Vector3(-10, 0, 10));
        }
        foreach (string name in new[] { "Dinner", "OfficeRoom", "Clue1", "Clue2", "ScanningDesk", "gangster2" })
        {
            // These six triggers share one spot and carry the Trigger tag.
            Trigger(name, env, new Vector3(-5, 0, 10), "Trigger");
        }
        foreach (string name in new[] { "CarStop", "Level3CarStop", "Level4CarStop" })
        {
            // Each stop carries a map marker.
            Trigger(name, env, new Vector3(30, 0, 20)).AddComponent<MapMarker>();
        }
        // Level1 is the second child and starts hidden, so this controller is not woken when the
        // scene loads; its target is the Env child named CarStop.
        IndicatorController indicator = Obj("IndicatorController", gm.levels.GetChild(1)).AddComponent<IndicatorController>();
        indicator.t = env.Find("CarStop");
        Shop(env);
        Guard(env);
        Thief(env);

        // Env starts inactive, so the scripts under it, including this combiner, the guard's view
        // and the thief's route follower, are not woken at load.
        GameObject combiner = Obj("MeshCombiner", env, new Vector3(10, 0, 30));
        combiner.AddComponent<MeshFilter>();
        combiner.AddComponent<MeshRenderer>();
        combiner.AddComponent<MeshCombiner>().material = new Material { name = "Combined" };
        for (int i = 0; i < 2; i++)
        {
            // Each part gets its own triangle mesh: corners at the origin and one unit along x and
            // y.
            Mesh triangle = new Mesh { vertices = new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(0, 1, 0) }, triangles = new[] { 0, 1, 2 } };
            // The parts sit 2 units apart, at x 10 and 12.
            Obj("Part" + i, combiner.transform, new Vector3(10 + 2 * i, 0, 30)).AddComponent<MeshFilter>().sharedMesh = triangle;
        }
    }

    static void Player(GameManager gm)
    {
        GameObject player = Obj("Player");
        // Layer 8 is the bit the guard's target mask selects, so physics queries with that mask
        // find the player.
        player.layer = 8;
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<BoxCollider>();
        player.AddComponent<Conditioner>();
        player.AddComponent<AudioSource>();
        player.AddComponent<FootSteps>().clip = new AudioClip { name = "step" };
        Stuff_Checker outfit = player.AddComponent<Stuff_Checker>();
        outfit.Shirts = Group("Shirts", player.transform, 3);
        outfit.Pents = Group("Pents", player.transform, 3);
        outfit.Tie = Group("Tie", player.transform, 2);
        outfit.Shoes = Group("Shoes", player.transform, 2);
        outfit.Hats = Group("Hats", player.transform, 4);
        // The two hair items start shown; every other outfit item starts hidden.
        outfit.hair = Group("hair", player.transform, 2, true);
        gm.Player = player.transform;
    }

    static void Cars(GameManager gm)
    {
        // car1 starts hidden with its prisoner and lights also hidden; car2 below starts active at
        // z -20.
        GameObject car1 = Obj("car1", null, false);
        CarConditioner conditioner = car1.AddComponent<CarConditioner>();
        Obj("CarCamera", car1.transform);
        conditioner.playerPos = Obj("playerPos", car1.transform, new Vector3(-2, 0, 0)).transform;
        conditioner.Prisoner1 = Obj("Prisoner1", car1.transform, false).transform;
        conditioner.Lights = Obj("Lights", car1.transform, false).transform;
        Trigger("CarEnter1", car1.transform, new Vector3(-1, 0, 0), "Trigger");
        gm.car1 = Car(car1);

        GameObject car2 = Obj("car2", null, new Vector3(0, 0, -20));
        CarConditioner1 conditioner1 = car2.AddComponent<CarConditioner1>();
        Obj("CarCamera", car2.transform);
        conditioner1.playerPos = Obj("playerPos", car2.transform, new Vector3(-2, 0, -20)).transform;
        Trigger("CarEnter2", car2.transform, new Vector3(-1, 0, -20), "Trigger");
        gm.car2 = Car(car2);
    }

    static Transform Car(GameObject car)
    {
        car.AddComponent<RCC_CarControllerV3>();
        // Both cars get a kinematic body, so physics does not move them.
        car.AddComponent<Rigidbody>().isKinematic = true;
        car.AddComponent<MapMarker>();
        car.AddComponent<BoxCollider>();
        return car.transform;
    }

    static void Ui(GameManager gm)
    {
        Transform canvas = Obj("Canvas").transform;
        gm.MissionBrief = Label("MissionBrief", Obj("BriefPanel", canvas, false).transform);
        gm.MainObjectivePanel = Obj("MainObjectivePanel", canvas, false).transform;
        gm.StartObjective = Label("StartObjective", gm.MainObjectivePanel);
        gm.timertxt = Label("timertxt", canvas);
        // Each name must be a public Transform field of GameManager, set by reflection; only
        // runBtn and car_controls start active.
        foreach (string name in new[] { "runBtn", "car_controls", "Actionbtn", "CarExitBtn", "doorBtn", "Fade", "NotEnoughCashPanel",
            "GameWinPanel", "GameFailedPanel", "PausePanel", "SkipPanel", "ExtraTimePanel", "loading" })
        {
            typeof(GameManager).GetField(name).SetValue(gm, Obj(name, canvas, name == "runBtn" || name == "car_controls").transform);
        }
        // This has to follow the loop, which is what sets GameWinPanel.
        gm.nextbtn = Obj("nextbtn", gm.GameWinPanel).transform;
        gm.GamePlayControls = Obj("GamePlayControls", canvas).transform;
        gm.GamePlayControls.gameObject.AddComponent<Image>();
        Obj("Joystick", gm.GamePlayControls).AddComponent<Image>();

        // Id choices 0-2, then the scanning slider, the wrong-id and the right-id notices.
        gm.IdChoosePanel = Obj("IdChoosePanel", canvas, false).transform;
        foreach (string name in new[] { "Id0", "Id1", "Id2", "Scanning", "WrongId", "RightId" })
        {
            // Id0, Id1, Id2 and Scanning start shown; WrongId and RightId start hidden.
            Obj(name, gm.IdChoosePanel, name.StartsWith("Id") || name == "Scanning");
        }

        // Shop sections 0-5 with their item buttons, 6 select, 7 buy, 8 price, 9 cash.
        gm.CustomizationPanel = Obj("CustomizationPanel", canvas, false).transform;
        for (int s = 0; s < 6; s++)
        {
            // Sections 0 to 4 take their category name, as in HatsSection, and section 5 is
            // ExtrasSection.
            Transform section = Obj((s < 5 ? Stuff[s] : "Extras") + "Section", gm.CustomizationPanel, false).transform;
            // The s < 5 test comes first, so StuffCount is never read at index 5 and the Extras
            // section gets no buttons.
            for (int i = 0; s < 5 && i < StuffCount[s]; i++)
            {
                Stuff_FuncWali item = Obj(Stuff[s] + "Btn" + i, section).AddComponent<Stuff_FuncWali>();
                // Each button knows its item index and category: HatsBtn3 has a = 3 and obj
                // "Hats".
                item.a = i;
                item.obj = Stuff[s];
            }
        }
        Obj("SelectBtn", gm.CustomizationPanel, false);
        Obj("BuyBtn", gm.CustomizationPanel, false);
        // The price text sits under a hidden panel, while the cash text's panel starts shown.
        Label("PriceText", Obj("Price", gm.CustomizationPanel, false).transform);
        Label("CashText", Obj("Cash", gm.CustomizationPanel).transform);
    }

    // Customize: child 0 the shop, 1 the items on show, 2 the camera presets, 3 the shop camera.
    static void Shop(Transform env)
    {
        // The shop trigger carries the Trigger tag at (20, 0, 20).
        Transform shop = Trigger("Customize", env, new Vector3(20, 0, 20), "Trigger").transform;
        Obj("Shop", shop);
        // The items on show start hidden: one group per category, each with its StuffCount items.
        Transform items = Obj("Stuff", shop, false).transform;
        for (int s = 0; s < 5; s++)
        {
            Group(Stuff[s], items, StuffCount[s]);
        }
        Transform presets = Obj("CamPoints", shop).transform;
        for (int i = 0; i < 6; i++)
        {
            // Six presets CamPoint0 to CamPoint5 along x 20 to 25, at height 2 and z 15.
            Obj("CamPoint" + i, presets, new Vector3(20 + i, 2, 15));
        }
        // The shop camera starts hidden.
        Obj("ShopCamera", shop, new Vector3(20, 5, 10), false).AddComponent<CamPosChecking>();
    }

    // A guard looking along +z with a wall ahead, walking to its waypoint.
    static void Guard(Transform env)
    {
        // Guard at z 40 with its walk flag set; the wall 6 ahead spans z 45.5 to 46.5, inside the
        // 10 view radius.
        GameObject guard = Obj("Guard", env, new Vector3(0, 0, 40));
        guard.AddComponent<NavMeshAgent>().speed = 4;
        guard.AddComponent<Animator>().SetBool("Walk", true);
        guard.AddComponent<BoxCollider>();
        FieldOfView view = guard.AddComponent<FieldOfView>();
        view.viewRadius = 10;
        view.viewAngle = 90;
        // Bit 8 (256) matches the player's layer; bit 9 (512) matches the wall's layer set below.
        view.targetMask = 1 << 8;
        view.obstacleMask = 1 << 9;
        GameObject wall = Obj("Wall", env, new Vector3(0, 0, 46));
        wall.layer = 9;
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
        // The guard's target is a waypoint 10 behind it at z 30.
        view.Target = Trigger("WayPoint", Obj("GuardRoute", env).transform, new Vector3(0, 0, 30)).transform;
    }

    // A thief running along its route; only the next waypoint is shown.
    static void Thief(Transform env)
    {
        GameObject thief = Obj("Thief", env, new Vector3(-20, 0, 20));
        thief.AddComponent<NavMeshAgent>().speed = 6;
        thief.AddComponent<BoxCollider>();
        Transform route = Obj("ThiefRoute", env).transform;
        for (int i = 0; i < 4; i++)
        {
            // Waypoints at z 25, 30, 35 and 40; only the first starts shown.
            Trigger("WayPoint", route, new Vector3(-20, 0, 25 + 5 * i)).SetActive(i == 0);
        }
        thief.AddComponent<FollowWays>().waypoints = route;
    }
}
