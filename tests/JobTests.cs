/*
 * Drives the game's scenes through the text commands of Program.Command (load a scene, send a
 * message with an optional value, wait, enter or leave a trigger, move an object, switch an object
 * on or off, press a GUI button) and asserts on the resulting objects, PlayerPrefs, time scale,
 * volume and console output. The static constructor points PlayerPrefs at a file under the temp
 * folder and sets Scenes.Build as the scene builder, once for the whole run. The instance
 * constructor, run before every test, clears the prefs, restores time scale, volume and
 * reachability, and captures the console in a fresh writer. All of that is static state, so
 * parallel test runs are turned off for the assembly. Helpers look objects up by name or path
 * through Program.Find, and Printed hands back the output gathered since its last call.
 */
using System;
using System.IO;
using System.Linq;
using Greyman;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, then the rules they rest on: each drives the example's
// scenes with its commands and reads the objects and PlayerPrefs.
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    static JobTests()
    {
        // One prefs file serves every test; the instance constructor empties it before each one.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests", "PlayerPrefs.txt");
        SceneManager.builder = Scenes.Build;
    }

    public JobTests()
    {
        // Each test starts with no prefs, time scale and volume at 1 and reachability unset, so
        // nothing a test changed carries into the next; Console is pointed at this instance's own
        // writer.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.reachability = null;
        Console.SetOut(output);
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    static void Level(int level)
    {
        // The key keeps the spelling the game uses; GamePlayMain is expected to start the level
        // stored here, so Level(3) shows Level3.
        PlayerPrefs.SetInt("CurentLevel", level);
        Run("scene GamePlayMain");
    }

    static T Get<T>(string name) => Program.Find(name).GetComponent<T>();
    static string Text(string name) => Get<Text>(name).text;
    static bool Active(string name) => Program.Find(name).activeSelf;
    static bool ChildActive(string name, int child) => Program.Find(name).transform.GetChild(child).gameObject.activeSelf;
    static string Scene => SceneManager.GetActiveScene().name;
    static Vector3 Position(string name) => Program.Find(name).transform.position;

    // The cutscene whose timeline child is shown, if any.
    static string Playing()
    {
        Transform timelines = Program.Find("TimeLtlineController").transform;
        // Null when no child is active, so Assert.Null(Playing()) means no cutscene is running.
        return Enumerable.Range(0, timelines.childCount).Select(timelines.GetChild).FirstOrDefault(t => t.gameObject.activeSelf)?.name;
    }

    /// <summary>
    /// Clearing the buffer makes each call return only what was printed since the previous call, so
    /// an assertion cannot match a line from an earlier step.
    /// </summary>
    string Printed()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    [Fact]
    public void MainMenu_FreeCashStoreLinksAndPlay()
    {
        // Free cash from an empty prefs file shows 300; of the three sends, two are expected to
        // play a sound on the menu's AudioSource.
        Run("scene Main Menu", "send Menu FreeCash_Fun", "send Menu MoreGames", "send Menu RateUs");
        Assert.Equal("300", Text("CashText"));
        Assert.Equal(2, Get<AudioSource>("Menu").played.Count);
        string printed = Printed();
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer", printed);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details", printed);

        // The loading panel is up 1.4 s after Play with its text still empty, shows a percentage
        // 0.05 s later, and by 1.55 s the next scene is active.
        Run("send Menu Play", "wait 1.4");
        Assert.True(Active("loading"));
        Assert.Equal("", Text("LoadingText"));
        Assert.Contains("Admob: interstitial shown", Printed());
        Run("wait 0.05");
        Assert.EndsWith("  %", Text("LoadingText"));
        Run("wait 0.1");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void LevelSelection_UnlockedButtonsTaskPlayLevelAndBack()
    {
        // With no prefs the description holds a task text; once UnlockedLevel is 2 and the scene
        // is loaded again, it is empty.
        Run("scene LevelSelection");
        Assert.Equal("Wake up and get dressed for duty.", Text("description"));
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        // The scene is loaded again so the new UnlockedLevel is read: Level2's button is enabled
        // and Level3's is not.
        Run("scene LevelSelection", "send LevelSelection FreeCash_Fun");
        Assert.Equal("", Text("description"));
        Assert.True(Get<Button>("Level2").interactable);
        Assert.False(Get<Button>("Level3").interactable);
        Assert.Equal("300", Text("CashText"));

        // PlayLevel stores its argument as CurentLevel and starts loading; 0.1 s later the
        // gameplay scene shows Level4.
        Run("send LevelSelection PlayLevel 4");
        Assert.Equal(4, PlayerPrefs.GetInt("CurentLevel"));
        Assert.EndsWith(" %", Text("LoadingText"));
        Run("wait 0.1");
        Assert.True(Active("Level4"));

        Run("scene LevelSelection", "send LevelSelection BackButton", "wait 0.1");
        Assert.Equal("Main Menu", Scene);
    }

    [Fact]
    public void LevelStart_PlacesPlayerAndCarShowsTextsAndPlaysTheLevelsCutscene()
    {
        // Level 3 puts the player on that level's spawn point, shows its texts, starts the timer
        // at 150 s (shown as 2:30), saves the first shirt as owned, leaves car1 off and plays
        // Level4Starting.
        Level(3);
        Assert.True(Active("Level3"));
        Assert.Equal(Position("Level3/PlayerSpawn"), Position("Player"));
        Assert.Equal("Brief of level 3", Text("MissionBrief"));
        Assert.Equal("Objective of level 3", Text("StartObjective"));
        Assert.Equal("2:30", Text("timertxt"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShirtsOwned1"));
        Assert.False(Active("car1"));
        Assert.True(Active("Prisoner1"));
        Assert.Equal("Level4Starting", Playing());

        // At level 5 the car is switched on and placed on Level5/CarSpawn, and no cutscene runs.
        Level(5);
        Assert.True(Active("car1"));
        Assert.Equal(Position("Level5/CarSpawn"), Position("car1"));
        Assert.Null(Playing());
    }

    [Fact]
    public void Timer_CountsDownTurnsRedStopsAndFailsOnceAtZero()
    {
        Level(1);
        GameManager gm = Get<GameManager>("GameManager");
        // From 10.5 s, a zero wait leaves the colour unchanged; after 1 s the timer is 9.5 and
        // shows 0:9 (whole minutes and seconds, no padding), and the text is red now that it is
        // below 10.
        gm.Timer = 10.5f;
        Run("wait 0");
        Assert.NotEqual(Color.red, Get<Text>("timertxt").color);
        Run("wait 1");
        Assert.Equal("0:9", Text("timertxt"));
        Assert.Equal(Color.red, Get<Text>("timertxt").color);

        // While stopped, a second of waiting leaves the value unchanged; Timer_Start on its own,
        // with no wait, is already expected to lower it.
        Run("send GameManager Timer_Stop");
        float stopped = gm.Timer;
        Run("wait 1");
        Assert.Equal(stopped, gm.Timer);
        Run("send GameManager Timer_Start");
        Assert.True(gm.Timer < stopped);

        // 0.01 s runs out within one frame: 0:0, the fail panel, time scale 0.001 and volume 0.
        // Switched off and given another second at zero, the panel stays off, so the failure fires
        // only once.
        gm.Timer = 0.01f;
        Run("wait 0");
        Assert.Equal("0:0", Text("timertxt"));
        Assert.True(Active("GameFailedPanel"));
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Run("set GameFailedPanel off", "wait 1");
        Assert.False(Active("GameFailedPanel"));
    }

    [Fact]
    public void PauseResumeAndTimeResume()
    {
        Level(1);
        // Pause slows time to 0.001 and mutes the listener; Resume brings both back to 1, and
        // TimeResume alone brings back the time scale.
        Run("send GameManager Pause");
        Assert.True(Active("PausePanel"));
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("Admob: interstitial shown", Printed());
        Run("send GameManager Resume");
        Assert.False(Active("PausePanel"));
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Run("send GameManager Pause", "send GameManager TimeResume");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelComplete_PaysUnlocksAndNextRestartMenuLoad()
    {
        Level(0);
        // The win panel appears 2 s after LevelUpAfterTime, not at 1.9 s; from empty prefs it
        // leaves cash at 600 and UnlockedLevel at 1.
        Run("send GameManager LevelUpAfterTime", "wait 1.9");
        Assert.False(Active("GameWinPanel"));
        Run("wait 0.1");
        Assert.True(Active("GameWinPanel"));
        Assert.True(Active("nextbtn"));
        Assert.Equal(600, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));

        // By 2.4 s Next has stored level 1 while Level0 is still shown; Level1 appears by 2.5 s.
        Run("send GameManager Next", "wait 2.4");
        Assert.Equal(1, PlayerPrefs.GetInt("CurentLevel"));
        Assert.True(Active("Level0"));
        Run("wait 0.1");
        Assert.True(Active("Level1"));

        // Restart reloads the scene, so a different GameManager instance exists afterwards; Menu
        // reaches the main menu within 2.6 s.
        GameManager before = Get<GameManager>("GameManager");
        Run("send GameManager Restart", "wait 2.6");
        Assert.NotSame(before, Get<GameManager>("GameManager"));
        Run("send GameManager Menu", "wait 2.6");
        Assert.Equal("Main Menu", Scene);
    }

    [Fact]
    public void Skip_NothingOfflineElseAdvancesAndReloads()
    {
        Level(1);
        Run("send GameManager SkipOpen");
        Assert.True(Active("SkipPanel"));
        // Offline, SkipYes changes no prefs and leaves the panel open; online it moves CurentLevel
        // from 1 to 2, UnlockedLevel from 0 to 1, loads Level2 and logs a rewarded video.
        Application.reachability = NetworkReachability.NotReachable;
        Run("send GameManager SkipYes", "wait 0");
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("CurentLevel"), PlayerPrefs.GetInt("UnlockedLevel")));
        Assert.True(Active("SkipPanel"));

        Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run("send GameManager SkipYes", "wait 0");
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("CurentLevel"), PlayerPrefs.GetInt("UnlockedLevel")));
        Assert.True(Active("Level2"));
        Assert.Contains("IronSource: rewarded video", Printed());
    }

    [Fact]
    public void FreeCashInGame_NothingOfflineElseCashAndRewardedAd()
    {
        Level(1);
        // Offline the button writes nothing, not even a zero Cash key; online it grants 300 and
        // logs a rewarded video.
        Application.reachability = NetworkReachability.NotReachable;
        Run("send GameManager FreeCash_Fun");
        Assert.False(PlayerPrefs.HasKey("Cash"));
        Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run("send GameManager FreeCash_Fun");
        Assert.Equal(300, PlayerPrefs.GetInt("Cash"));
        Assert.Contains("IronSource: rewarded video", Printed());
    }

    [Fact]
    public void Door_OpensWithTheButtonAndClosesOnLeaving()
    {
        Level(1);
        // Entering the door trigger offers the button; pressing it sets open, clears close and
        // hides the button, and leaving the trigger afterwards sets close with the button still
        // hidden.
        Run("enter Player Door");
        Assert.True(Active("doorBtn"));
        Run("send GameManager Door_Fun");
        Animator door = Get<Animator>("Door");
        Assert.True(door.GetBool("open"));
        Assert.False(door.GetBool("close"));
        Assert.False(Active("doorBtn"));
        Run("enter Player Door", "exit Player Door");
        Assert.True(door.GetBool("close"));
        Assert.False(Active("doorBtn"));
    }

    [Fact]
    public void ActionPoints_EnterCarCutscenesCluesDeskAndReach()
    {
        Level(1);
        // At CarEnter1 the action button hides itself, plays the entry cutscene, hands control and
        // physics to car1, points the map at the car and turns the car's own map marker off.
        Run("enter Player CarEnter1");
        Assert.True(Active("Actionbtn"));
        Run("send GameManager ActionBtn_Fun");
        Assert.False(Active("Actionbtn"));
        Assert.Equal("EnterCar1", Playing());
        Assert.True(Get<RCC_CarControllerV3>("car1").canControl);
        Assert.False(Get<Rigidbody>("car1").isKinematic);
        Assert.Equal("car1", Get<MapCanvasController>("MapCanvas").playerTransform.name);
        Assert.False(Get<MapMarker>("car1").isActive);

        // Each pair is a trigger and the cutscene its action button plays; Dinner is switched off
        // after its use.
        foreach (var (trigger, cutscene) in new[] { ("Dinner", "Level10Dinner"), ("OfficeRoom", "SitInOffice"), ("Clue1", "Clue1"), ("Clue2", "Clue2"), ("gangster2", "TheifCaught") })
        {
            Run("enter Player " + trigger, "send GameManager ActionBtn_Fun");
            Assert.Equal(cutscene, Playing());
        }
        Assert.False(Active("Dinner"));
        Assert.Equal("There is nothing special here.. You must Check Upstairs..!!", Text("MissionBrief"));
        Run("enter Player ScanningDesk", "send GameManager ActionBtn_Fun");
        Assert.True(Active("IdChoosePanel"));

        // Reach and ReachLvl8 start their cutscenes on entry alone, with no button press.
        Run("enter Player Reach");
        Assert.Equal("TheifRunAway", Playing());
        Run("enter Player ReachLvl8");
        Assert.Equal("EnterPizzaRestaurant", Playing());
        Run("send Player GameOverFun");
        Assert.True(Active("GameFailedPanel"));
    }

    [Fact]
    public void Shop_ShowsItemsSelectsBuysAndClosesIntoTheLevelEnd()
    {
        PlayerPrefs.SetInt("Cash", 600);
        Level(0);
        // Entering the shop swaps the player for ShopCamera and shows the saved cash of 600.
        Run("enter Player Customize", "send GameManager ActionBtn_Fun");
        Assert.True(Active("CustomizationPanel"));
        Assert.Equal("600", Text("Cash/CashText"));
        Assert.False(Active("Player"));
        Assert.True(Active("ShopCamera"));

        // Shirt 1 is already owned (level start saves ShirtsOwned1 as 1), so the shop offers
        // Select, not Buy.
        Run("send ShirtsBtn1 Stuff_Finaly");
        Assert.True(Active("SelectBtn"));
        Assert.False(Active("BuyBtn"));
        Run("send GameManager Select_Stuff");
        Assert.Equal(1, PlayerPrefs.GetInt("Shirts"));

        // Picking shirt 2 shows only that child of the shirt stand and its price of 500; buying it
        // with 600 marks it owned, wears it and leaves 100.
        Run("send ShirtsBtn2 Stuff_Finaly");
        Assert.True(ChildActive("Customize/Stuff/Shirts", 2));
        Assert.False(ChildActive("Customize/Stuff/Shirts", 1));
        Assert.Equal("500", Text("PriceText"));
        Run("send GameManager Buy_Stuff");
        Assert.Equal((1, 2, 100), (PlayerPrefs.GetInt("ShirtsOwned2"), PlayerPrefs.GetInt("Shirts"), PlayerPrefs.GetInt("Cash")));
        Assert.False(Active("BuyBtn"));
        Assert.Equal("100", Text("Cash/CashText"));

        // Leaving the shop at level 0 brings the player back with Shirts and Pents at 1 and Tie
        // and Shoes at 0, though shirt 2 had just been worn; 2 s later the level is won.
        Run("send GameManager CustomizeBackFunc");
        Assert.False(Active("CustomizationPanel"));
        Assert.True(Active("Player"));
        Assert.Equal((1, 1, 0, 0), (PlayerPrefs.GetInt("Shirts"), PlayerPrefs.GetInt("Pents"), PlayerPrefs.GetInt("Tie"), PlayerPrefs.GetInt("Shoes")));
        Run("wait 2");
        Assert.True(Active("GameWinPanel"));
    }

    static int[] Worn(string group)
    {
        // Indices of the active children under Player/<group>, that is, the items the player
        // shows.
        Transform items = Program.Find("Player/" + group).transform;
        return Enumerable.Range(0, items.childCount).Where(i => items.GetChild(i).gameObject.activeSelf).ToArray();
    }

    [Fact]
    public void Outfit_WearsTheSavedItemsAndResetsOnLevelZero()
    {
        // Shirt 2 is saved as worn, and hat 1 and tie 1 as both owned and worn.
        foreach (string key in new[] { "Shirts", "HatsOwned1", "Hats", "TieOwned1", "Tie" })
        {
            PlayerPrefs.SetInt(key, key == "Shirts" ? 2 : 1);
        }
        Level(1);
        // At level 1 the saved items show; groups with no saved choice show item 0 (Pents, hair)
        // or nothing (Shoes).
        Assert.Equal(new[] { 2 }, Worn("Shirts"));
        Assert.Equal(new[] { 0 }, Worn("Pents"));
        Assert.Equal(new[] { 1 }, Worn("Hats"));
        Assert.Equal(new[] { 1 }, Worn("Tie"));
        Assert.Empty(Worn("Shoes"));
        Assert.Equal(new[] { 0 }, Worn("hair"));

        Level(0);
        // Level 0 disregards the saved outfit: shirt 0, no hat or tie, and hair items 0 and 1.
        Assert.Equal(new[] { 0 }, Worn("Shirts"));
        Assert.Empty(Worn("Hats"));
        Assert.Empty(Worn("Tie"));
        Assert.Equal(new[] { 0, 1 }, Worn("hair"));
    }

    [Fact]
    public void ShopCamera_EasesToThePresetOfTheFirstActiveSection()
    {
        Level(1);
        Run("enter Player Customize", "send GameManager ActionBtn_Fun");
        // Within 1 s the camera covers over four fifths of its way to CamPoint0; with only the
        // hats section on, it settles within 0.1 of CamPoint4 in 3 s.
        float start = Vector3.Distance(Position("ShopCamera"), Position("CamPoint0"));
        Run("wait 1");
        Assert.True(Vector3.Distance(Position("ShopCamera"), Position("CamPoint0")) < start / 5);
        Run("set ShirtsSection off", "set HatsSection on", "wait 3");
        Assert.True(Vector3.Distance(Position("ShopCamera"), Position("CamPoint4")) < 0.1f);
    }

    [Fact]
    public void Cars_StopAtTheTriggerAndLetThePlayerOut()
    {
        Level(1);
        // car1 reaching CarStop takes away the car's controls and its child 0, offers the exit
        // button, drops CarStop's map marker and changes the brief; CarStop itself goes off within
        // 0.25 s.
        Run("enter Player CarEnter1", "send GameManager ActionBtn_Fun", "enter car1 CarStop");
        Assert.False(Active("car_controls"));
        Assert.False(Get<RCC_CarControllerV3>("car1").canControl);
        Assert.True(Active("CarExitBtn"));
        Assert.False(ChildActive("car1", 0));
        Assert.False(Get<MapMarker>("CarStop").isActive);
        Assert.Equal("Go inside and enter into your room!!", Text("MissionBrief"));
        Assert.True(Active("CarStop"));
        Run("wait 0.25");
        Assert.False(Active("CarStop"));

        // ExitCarBtnFun takes the car number n: it plays ExitCar<n>, moves the player to
        // car<n>/playerPos, points the map back at the player and turns car1's marker on again.
        Run("send GameManager ExitCarBtnFun 1");
        Assert.Equal("ExitCar1", Playing());
        Assert.Equal(Position("car1/playerPos"), Position("Player"));
        Assert.Equal("Player", Get<MapCanvasController>("MapCanvas").playerTransform.name);
        Assert.True(Get<MapMarker>("car1").isActive);

        Run("enter Player CarEnter2", "send GameManager ActionBtn_Fun", "send GameManager ExitCarBtnFun 2");
        Assert.Equal("ExitCar2", Playing());
        Assert.Equal(Position("car2/playerPos"), Position("Player"));
    }

    [Fact]
    public void Cars_CutsceneStopsHornAndPlayerControls()
    {
        Level(1);
        // Each car reaching its trigger plays the paired cutscene and switches off that car's
        // child 0; CarStopLvl9 is switched off as well.
        foreach (var (car, trigger, cutscene) in new[] { ("car1", "Level3CarStop", "Level3Arrest"), ("car1", "Level4CarStop", "Level4Ending"), ("car2", "CarStopLvl9", "Level9Ending") })
        {
            Run($"enter {car} {trigger}");
            Assert.Equal(cutscene, Playing());
            Assert.False(ChildActive(car, 0));
        }
        Assert.False(Active("CarStopLvl9"));

        // HornBtn_Fun toggles Lights: on after the first call, off after the second.
        Run("send GameManager HornBtn_Fun");
        Assert.True(Active("Lights"));
        Run("send GameManager HornBtn_Fun");
        Assert.False(Active("Lights"));

        // The word after the method name is passed as the message's value: true starts the run
        // animation, false hides the run button and disables the joystick image, and an object
        // name gives the position the player takes.
        Run("send GameManager Player_Run true", "send GameManager Player_Cnt_ActiveFalse false", "send GameManager SetPlayer_Pos_Rot CamPoint3");
        Assert.True(Get<Animator>("Player").GetBool("IsRun"));
        Assert.False(Active("runBtn"));
        Assert.False(Get<Image>("Joystick").enabled);
        Assert.Equal(Position("CamPoint3"), Position("Player"));
    }

    [Fact]
    public void CheckId_RightIdShowsTheMatchAfterThreeSeconds()
    {
        Level(1);
        // After choosing ID 2, result child 5 shows at 3 s but not at 2.9 s, and child 3 is
        // hidden.
        Run("enter Player ScanningDesk", "send GameManager ActionBtn_Fun", "send GameManager CheckId 2", "wait 2.9");
        Assert.False(ChildActive("IdChoosePanel", 5));
        Run("wait 0.1");
        Assert.True(ChildActive("IdChoosePanel", 5));
        Assert.False(ChildActive("IdChoosePanel", 3));
    }

    [Fact]
    public void Guard_ChasesWhatItSeesWalksOnAfterLosingItAndPausesAtWaypoints()
    {
        Level(1);
        FieldOfView guard = Get<FieldOfView>("Guard");
        NavMeshAgent nav = Get<NavMeshAgent>("Guard");
        Animator anim = Get<Animator>("Guard");
        // At (2, 0, 44) the player is in sight: after 0.3 s the guard targets it, runs at speed 7
        // and heads for that position.
        Run("move Player 2 0 44", "wait 0.3");
        Assert.Equal("Player", guard.Target.name);
        Assert.Equal(7, nav.speed);
        Assert.True(anim.GetBool("Run"));
        Assert.Equal(new Vector3(2, 0, 44), nav.destination);

        // Out of sight at (0, 0, 20) the target clears at once, and walking speed 4 returns 4.4 to
        // 5 s later.
        Run("move Player 0 0 20", "wait 0.3");
        Assert.Null(guard.Target);
        Assert.InRange(SecondsToWalk(), 4.4f, 5f);
        Assert.True(anim.GetBool("Walk"));

        // Seen again during the wait and lost after it, it still walks on LostTime later.
        Run("move Player 2 0 44", "wait 0.3", "move Player 0 0 20", "wait 1", "move Player 2 0 44", "wait 5", "move Player 0 0 20", "wait 0.3");
        Assert.InRange(SecondsToWalk(), 4.4f, 5f);

        Level(1);
        nav = Get<NavMeshAgent>("Guard");
        BoxCollider waypoint = Get<BoxCollider>("GuardRoute/WayPoint");
        // At a waypoint the guard stops at speed 0 and the waypoint's collider goes off; walking
        // resumes by 2.5 s, and the collider comes back between 2.5 and 4.5 s.
        Run("enter Guard GuardRoute/WayPoint");
        Assert.Equal(0, nav.speed);
        Assert.False(waypoint.enabled);
        Run("wait 2.5");
        Assert.Equal(4, nav.speed);
        Assert.False(waypoint.enabled);
        Run("wait 2");
        Assert.True(waypoint.enabled);

        guard = Get<FieldOfView>("Guard");
        // With the guard at yaw 90, a global angle of 90 is expected to point along +x, while a
        // local 90 is added to the yaw, 90 + 90 = 180, and points along -z.
        guard.transform.rotation = Quaternion.Euler(0, 90, 0);
        Assert.Equal(new Vector3(1, 0, 0), guard.DirFromAngle(90, true));
        Assert.Equal(new Vector3(0, 0, -1), guard.DirFromAngle(90, false));

        // Frames run until the guard falls back to walking speed, at most ten seconds.
        float SecondsToWalk()
        {
            // Each Host.Frame counts as 1/60 s; the cap of 600 frames makes a guard that never
            // slows return 10 s, which is outside the expected range.
            int frames = 0;
            while (nav.speed != 4 && frames < 600)
            {
                Host.Frame();
                frames++;
            }
            return frames / 60f;
        }
    }

    [Fact]
    public void Thief_FollowsItsRouteAndGetsLooseFromTheThirdWaypoint()
    {
        Level(1);
        FollowWays thief = Get<FollowWays>("Thief");
        Transform route = Program.Find("ThiefRoute").transform;
        // The thief starts out for the first child of ThiefRoute; each waypoint entered moves its
        // target to the next child, switching the old one off and the new one on.
        Assert.Equal(route.GetChild(0).position, Get<NavMeshAgent>("Thief").destination);
        Run("enter Thief ThiefRoute/WayPoint");
        Assert.Same(route.GetChild(1), thief.target);
        Assert.False(ChildActive("ThiefRoute", 0));
        Assert.True(ChildActive("ThiefRoute", 1));
        Assert.Null(Playing());
        // After the first waypoint no cutscene runs; after the third, child 3 is on and TheifLoose
        // plays.
        Run("enter Thief ThiefRoute/WayPoint", "enter Thief ThiefRoute/WayPoint");
        Assert.True(ChildActive("ThiefRoute", 3));
        Assert.Equal("TheifLoose", Playing());
    }

    [Fact]
    public void FootSteps_PlayTheClipOncePerStep()
    {
        Level(1);
        // Each Step message plays the clip named step once on the player's AudioSource.
        Run("send Player Step", "send Player Step");
        Assert.Equal(new[] { "step", "step" }, Get<AudioSource>("Player").played.Select(c => c.name));
    }

    [Fact]
    public void Indicator_TracksTheTargetWhileEnabled()
    {
        Level(1);
        OffScreenIndicator indicator = Get<OffScreenIndicator>("Indicator");
        Transform target = Program.Find("CarStop").transform;
        // CarStop is registered as a Target indicator while IndicatorController is on; switching
        // it off removes the entry and switching it on adds it back.
        Assert.Equal((int)IndicatorType.Target, indicator.targets[target]);
        Run("set IndicatorController off");
        Assert.False(indicator.targets.ContainsKey(target));
        Run("set IndicatorController on");
        Assert.True(indicator.targets.ContainsKey(target));
    }

    [Fact]
    public void MeshCombiner_BakesTheChildMeshesIntoTheRoot()
    {
        Level(1);
        GameObject root = Program.Find("MeshCombiner");
        // The root is turned by 90 degrees first, yet the expected vertices are the plain values;
        // the triangle indices of the second mesh carry on after the first mesh's three vertices.
        root.transform.rotation = Quaternion.Euler(0, 90, 0);
        Run("send MeshCombiner Combine");
        Mesh mesh = root.GetComponent<MeshFilter>().mesh;
        Assert.Equal(new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0), new Vector3(2, 1, 0) }, mesh.vertices);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, mesh.triangles);
        // Combining hides child 0 but keeps the root on, gives it the Combined material and leaves
        // it at (10, 0, 30).
        Assert.True(root.activeSelf);
        Assert.False(ChildActive("MeshCombiner", 0));
        Assert.Equal("Combined", root.GetComponent<MeshRenderer>().material.name);
        Assert.Equal(new Vector3(10, 0, 30), root.transform.position);
    }

    [Fact]
    public void AdTestScreen_CallsTheNetworksAndSwitchesScenes()
    {
        // Each gui command presses one button of the test screen; the loop checks the line that
        // each network logs for its button.
        Run("scene Test", "gui GA", "gui AdmobInit", "gui FBInit", "gui Unity", "gui CB", "gui ShowBanners", "gui HideBanners");
        string printed = Printed();
        foreach (string line in new[] { "screen Test", "Admob: interstitial shown", "Facebook: interstitial shown", "UnityAds: ad shown", "Chartboost: interstitial shown",
            "Admob: banner shown", "Facebook: banner shown", "UnityAds: banner shown", "Admob: banner hidden", "Facebook: banner hidden", "UnityAds: banner hidden" })
        {
            Assert.Contains(line, printed);
        }
        // The first press shows the rewarded ad that is ready; the second shows an interstitial
        // and then loads the next rewarded one. Line ends are turned into \n so the check also
        // holds where the console writes \r\n.
        Run("gui Applovin");
        Assert.Contains("AppLovin: rewarded interstitial shown", Printed());
        Run("gui Applovin");
        Assert.Contains("AppLovin: interstitial shown\nAppLovin: rewarded interstitial loaded", Printed().Replace("\r", ""));
        // The first press's output is thrown away; the second press shows the interstitial and
        // then loads another.
        Run("gui IS");
        Printed();
        Run("gui IS");
        Assert.Contains("IronSource: interstitial shown\nIronSource: interstitial loaded", Printed().Replace("\r", ""));

        // Next leads from the test screen to NativeAdScene and from there back to Test, with GA
        // logging nothing of its name on that screen; RewardedVideoAdScene's Next also leads to
        // NativeAdScene.
        Run("gui Next");
        Assert.Equal("NativeAdScene", Scene);
        Run("gui GA", "gui Next");
        Assert.DoesNotContain("GoogleAnalytics", Printed());
        Assert.Equal("Test", Scene);
        Run("scene RewardedVideoAdScene", "gui Next");
        Assert.Equal("NativeAdScene", Scene);
    }

    // The rules the jobs rest on.

    [Fact]
    public void LevelComplete_UnlocksOnlyFromTheHighestLevelAndStopsAtNine()
    {
        // Completing level 1 while level 3 is unlocked leaves UnlockedLevel at 3 and adds 300, so
        // 100 + 300 = 400.
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        PlayerPrefs.SetInt("Cash", 100);
        Level(1);
        Run("send GameManager LevelCompletefunction");
        Assert.Equal((3, 400), (PlayerPrefs.GetInt("UnlockedLevel"), PlayerPrefs.GetInt("Cash")));

        // At level 9 the win hides the next button and Next keeps CurentLevel at 9, while
        // UnlockedLevel still rises to 10.
        PlayerPrefs.SetInt("UnlockedLevel", 9);
        Level(9);
        Run("send GameManager LevelCompletefunction", "send GameManager Next");
        Assert.False(Active("nextbtn"));
        Assert.Equal((9, 10), (PlayerPrefs.GetInt("CurentLevel"), PlayerPrefs.GetInt("UnlockedLevel")));
    }

    [Fact]
    public void ExtraTime_OfferedOnceAddsThirtySecondsAndRearmsThenFails()
    {
        Level(1);
        GameManager gm = Get<GameManager>("GameManager");
        gm.Timer = 0.01f;
        // After a run-out the offer panel opens; Yes sets the timer to 30 s, closes the panel and
        // brings time and volume back to 1.
        Run("wait 0", "set GameFailedPanel off", "send GameManager ExtraTimeFunction");
        Assert.True(Active("ExtraTimePanel"));
        Run("send GameManager ExtraTimeYes");
        Assert.False(Active("ExtraTimePanel"));
        Assert.InRange(gm.Timer, 29.9f, 30f);
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        // Running out again after the extra time fails the level directly.
        gm.Timer = 0.01f;
        Run("wait 0");
        Assert.True(Active("GameFailedPanel"));

        // Once used, the offer is not shown again: both ExtraTimeFunction and ExtraTimeNo only
        // bring the fail panel back.
        Run("set GameFailedPanel off", "send GameManager ExtraTimeFunction");
        Assert.False(Active("ExtraTimePanel"));
        Assert.True(Active("GameFailedPanel"));
        Run("set GameFailedPanel off", "send GameManager ExtraTimeNo");
        Assert.True(Active("GameFailedPanel"));
    }

    [Fact]
    public void Shop_BuyWithTooLittleCashOnlyOpensTheNoticeAndEqualCashIsEnough()
    {
        PlayerPrefs.SetInt("Cash", 199);
        Level(1);
        // Hat 0 costs 200: with 199 only the notice opens, nothing is owned or paid and Buy stays
        // offered; with exactly 200 the purchase goes through and leaves 0.
        Run("enter Player Customize", "send GameManager ActionBtn_Fun", "send HatsBtn0 Stuff_Finaly", "send GameManager Buy_Stuff");
        Assert.True(Active("NotEnoughCashPanel"));
        Assert.False(PlayerPrefs.HasKey("HatsOwned0"));
        Assert.Equal(199, PlayerPrefs.GetInt("Cash"));
        Assert.True(Active("BuyBtn"));

        PlayerPrefs.SetInt("Cash", 200);
        Run("send GameManager Buy_Stuff");
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("HatsOwned0"), PlayerPrefs.GetInt("Cash")));
    }

    [Fact]
    public void CheckId_WrongIdShowsTheNoticeAndASecondFailsTheLevel()
    {
        Level(1);
        // A wrong ID shows notice child 4 by 3.5 s, hides child 3, and does not fail the level
        // within the next 2.1 s.
        Run("enter Player ScanningDesk", "send GameManager ActionBtn_Fun", "send GameManager CheckId 0", "wait 3.5");
        Assert.True(ChildActive("IdChoosePanel", 4));
        Assert.False(ChildActive("IdChoosePanel", 3));
        Run("wait 2.1");
        Assert.False(Active("GameFailedPanel"));
        // A second wrong ID fails the level between 5.4 and 5.6 s after it is chosen.
        Run("send GameManager CheckId 1", "wait 5.4");
        Assert.False(Active("GameFailedPanel"));
        Run("wait 0.2");
        Assert.True(Active("GameFailedPanel"));
    }

    [Fact]
    public void Guard_DoesNotSeeThroughAWallOrOutsideItsCone()
    {
        Level(1);
        FieldOfView guard = Get<FieldOfView>("Guard");
        // From neither place is the player seen: the list of visible targets stays empty and the
        // guard keeps its waypoint as target.
        foreach (string place in new[] { "0 0 48", "6 0 41" })
        {
            Run("move Player " + place, "wait 0.3");
            Assert.Empty(guard.visibleTargets);
            Assert.Equal("WayPoint", guard.Target.name);
        }
    }
}
