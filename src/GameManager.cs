/*
 * Runs one gameplay scene. On load it reads the saved level index from PlayerPrefs, activates that
 * level's child under levels, places the player and car1 at the level's first two spawn children,
 * and may start an opening cutscene through the TimelineController. Each frame, Update counts the
 * level timer down and, when it reaches zero, opens the failure panel once. UI buttons call the
 * public methods to enter and leave cars, open doors, run interactions keyed on the name of the
 * object the player's Conditioner last touched, preview, buy and wear clothing, pause, skip or
 * advance. Progress, cash and clothing ownership are all stored in PlayerPrefs keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using System;
using Greyman;

/// <summary>
/// Awake assigns this component to the static instance, so scripts that read GameManager.instance
/// get whichever copy woke last.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    /// <summary>
    /// TaskInfo, ObjectiveTasks and times are all indexed by currentLevel in Start, so each needs
    /// an entry for every level index that can be loaded.
    /// </summary>
    [Header("Variables & Array")]
    public string[] TaskInfo;
    [HideInInspector]
    public int wayPointCount;
    [HideInInspector]
    public int MaxWayPoints;
    /// <summary>
    /// Loaded from the "CurentLevel" key in Awake. GetInt returns 0 when the key is missing, so a
    /// fresh save starts at level 0.
    /// </summary>
    [HideInInspector]
    public int currentLevel;

    public Transform Player;
    public Transform car1;
    public Transform car2;
    public Transform playerCam;
    public Transform MiniMap;
    /// <summary>
    /// Each child is one level. Its child 0 is the player spawn point and its child 1 is the car1
    /// spawn point.
    /// </summary>
    public Transform levels;
    public Transform trails;
    /// <summary>
    /// A cutscene is chosen by setting Cutscene on its TimelineController and then calling Play.
    /// Every cutscene in this class is started that way.
    /// </summary>
    public Transform TimeLtlineController;
    public Text MissionBrief;
    public OffScreenIndicator Indicator;

    public Camera MainCamera;
    public Animator PlayerAnim;
    Rigidbody rb;
    public string[] ObjectiveTasks;
    /// <summary>
    /// Latch for the time-up failure. Update clears it after firing so GameOver runs only once, and
    /// ExtraTimeYes sets it again.
    /// </summary>
    bool Gameover = true;
    /// <summary>
    /// Gates the countdown in Update. Timer_Stop and Timer_Start flip it without touching
    /// timeScale.
    /// </summary>
    bool TimeCounter = true;
    /// <summary>
    /// Seconds left in the level, seeded from times[currentLevel] in Start.
    /// </summary>
    public float Timer;
    /// <summary>
    /// Lets ExtraTimeFunction offer the extra-time panel only on its first call.
    /// </summary>
    bool extralivecheck = false;

    Conditioner Pl_Conditioner;
    public GameObject Env;

    public Text timertxt;
    public Text Earnings;
    public Text StartObjective;


    public float[] times;
    public bool biCycle_CanSit = true;
    /// <summary>
    /// Object read from Conditioner.colObj by Door_Fun and ActionBtn_Fun. CustomizeBackFunc,
    /// Stuff_Fun and ExitCarBtnFun act on it later, so they depend on the preceding ActionBtn_Fun
    /// call having stored the matching object.
    /// </summary>
    GameObject col;

    public Transform[] GiftStuff;

    /// <summary>
    /// Each price array is indexed by the same item index a that Stuff_Fun uses to pick a child of
    /// the matching clothing group.
    /// </summary>
    public int[] ShirtsPrices;
    public int[] PentsPrices;
    public int[] TiePrices;
    public int[] ShoesPrices;
    public int[] HatsPrices;
    /// <summary>
    /// Last previewed item, recorded by Stuff_Fun and read by Select_Stuff and Buy_Stuff.
    /// </summary>
    int stuff_Index;
    string stuff_name;

    /// <summary>
    /// Counts wrong picks in CheckId. A second wrong pick fails the level.
    /// </summary>
    int wrongId = 0;

    /// <summary>
    /// Tracks whether car1's Lights object is shown. HornBtn_Fun flips it.
    /// </summary>
    bool HornON;

    [Header("Buttons & Panels")]
    public Transform skipBtn;
    public Transform runBtn, skipfreeCash_BtnBtn, freeCash_Btn, nextbtn, Actionbtn, CarExitBtn,
        Car2ExitBtn, doorBtn, hornBtn, playerCnt, car_controls, Fade, GamePlayControls,
        CustomizationPanel, NotEnoughCashPanel, GameWinPanel, GameFailedPanel, PausePanel, SkipPanel,
        ExtraTimePanel, MainObjectivePanel, loading, IdChoosePanel;

    void Awake()
    {
        instance = this;

        // Must run before Start, which indexes levels and the per-level arrays with this value.
        currentLevel = PlayerPrefs.GetInt("CurentLevel");

        // The Player transform is expected to carry a Rigidbody, an Animator and a Conditioner.
        rb = Player.GetComponent<Rigidbody>();
        Env.SetActive(true);

        PlayerAnim = Player.GetComponent<Animator>();
        Pl_Conditioner = Player.GetComponent<Conditioner>();
    }

    void Start()
    {
        // Grants the starter items on every scene load: shirts 0 and 1, pents 0 and 1, tie 0 and
        // shoes 0. Stuff_Fun checks these keys to show the select button instead of a price. No
        // hat is granted here.
        PlayerPrefs.SetInt("ShirtsOwned0", 1);
        PlayerPrefs.SetInt("ShirtsOwned1", 1);

        PlayerPrefs.SetInt("PentsOwned0", 1);
        PlayerPrefs.SetInt("PentsOwned1", 1);

        PlayerPrefs.SetInt("TieOwned0", 1);

        PlayerPrefs.SetInt("ShoesOwned0", 1);

        print("curentLevel :" + currentLevel);

        // levels needs a child at index currentLevel, otherwise GetChild throws.
        levels.GetChild(currentLevel).gameObject.SetActive(true);


        Player.SetPositionAndRotation(levels.GetChild(currentLevel).GetChild(0).position, levels.GetChild(currentLevel).GetChild(0).rotation);
        car1.SetPositionAndRotation(levels.GetChild(currentLevel).GetChild(1).position, levels.GetChild(currentLevel).GetChild(1).rotation);
        MissionBrief.text = TaskInfo[currentLevel];
        StartObjective.text = ObjectiveTasks[currentLevel];
        MainObjectivePanel.gameObject.SetActive(true);

        // The text is set from the raw float here, and Update reformats it as minutes:seconds from
        // the first frame on.
        Timer = times[currentLevel];
        timertxt.text = times[currentLevel].ToString();

        MissionBrief.transform.parent.gameObject.SetActive(true);

        // At level 3 car1 stays hidden, and the cutscene branch below shows car1's Prisoner1
        // instead.
        if (currentLevel != 3)
        {
            car1.gameObject.SetActive(true);
        }

        // Only levels 0, 2, 3, 6 and 8 open with a cutscene. The other levels start straight into
        // play.
        if (currentLevel == 0)
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.WakeUp;
            TimeLtlineController.GetComponent<TimelineController>().Play();
        }
        else if (currentLevel == 2)
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.Level3Starting;
            TimeLtlineController.GetComponent<TimelineController>().Play();
        }
        else if (currentLevel == 3)
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.Level4Starting;
            TimeLtlineController.GetComponent<TimelineController>().Play();
            car1.GetComponent<CarConditioner>().Prisoner1.gameObject.SetActive(true);
        }
        else if (currentLevel == 6)
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.TheifSpotted;
            TimeLtlineController.GetComponent<TimelineController>().Play();
        }
        else if (currentLevel == 8)
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.Level9Starting;
            TimeLtlineController.GetComponent<TimelineController>().Play();
        }

        GoogleAnalyticsV4.instance.LogScreen("GamePlay level : " + currentLevel);
    }

    /// <summary>
    /// Stops only the countdown. Physics and animation keep running.
    /// </summary>
    public void Timer_Stop()
    {
        TimeCounter = false;
    }
    public void Timer_Start()
    {
        TimeCounter = true;
    }
    void Update()
    {
        // The countdown freezes while the win panel is up, so a finished level cannot time out.
        // Time.deltaTime is scaled, so under the 0.001 timeScale set by Pause or GameOver the
        // timer barely moves.
        if (!GameWinPanel.gameObject.activeInHierarchy && TimeCounter)
        {
            Timer -= Time.deltaTime;
        }


        // Minutes and seconds are not zero-padded and come from the rounded seconds. Timer 125.4
        // rounds to 125, shown as "2:5", and 59.6 to 60, shown as "1:0".
        string minutes = (Mathf.RoundToInt(Timer) / 60).ToString();
        string seconds = (Mathf.RoundToInt(Timer) % 60).ToString();


        // Fires on the first frame the timer reaches zero. Clearing Gameover keeps GameOver and
        // the analytics log from repeating on later frames.
        if (Timer <= 0 && Gameover)
        {
            timertxt.text = "0:0";
            Timer = 0;

            GameOver();
            GoogleAnalyticsV4.instance.LogScreen("Time Up!");
            AudioListener.volume = 0;
            Gameover = false;
        }
        else
        {
            if (Timer < 10)
            {
                timertxt.color = Color.red;
            }
            timertxt.text = minutes + ":" + seconds;
        }

        // Every frame the fade panel is active queues another FadeActiveFalse. The panel therefore
        // hides 2.5 scaled seconds after the first frame it was seen, and the later queued calls
        // only set it inactive again.
        if (Fade.gameObject.activeInHierarchy)
        {
            Invoke("FadeActiveFalse", 2.5f);
        }
    }

    void FadeActiveFalse()
    {
        Fade.gameObject.SetActive(false);
    }

    public void SetPlayer_Pos_Rot(Transform t)
    {
        Player.SetPositionAndRotation(t.position, t.rotation);

    }
    /// <summary>
    /// Passing true shows the run button and the images of GamePlayControls and its first child,
    /// and false hides them. Turning off raycastTarget also stops that child image from catching
    /// touches while hidden.
    /// </summary>
    public void Player_Cnt_ActiveFalse(bool a)
    {
        runBtn.gameObject.SetActive(a);
        GamePlayControls.GetChild(0).GetComponent<Image>().enabled = a;
        GamePlayControls.GetChild(0).GetComponent<Image>().raycastTarget = a;
        GamePlayControls.GetComponent<Image>().enabled = a;
    }

    public void Player_Run(bool run)
    {
        if (run)
        {
            PlayerAnim.SetBool("IsRun", true);
        }
        else if (!run)
        {
            PlayerAnim.SetBool("IsRun", false);
        }
    }

    /// <summary>
    /// Rewards 300 cash. With no Cash key it first writes 300 and then adds 300, giving 600. A
    /// level is unlocked only when the player is on the highest unlocked one: CurentLevel 4 with
    /// UnlockedLevel 4 gives 5, while replaying level 2 leaves it unchanged.
    /// </summary>
    public void LevelCompletefunction()
    {
        if (!PlayerPrefs.HasKey("Cash"))
        {
            PlayerPrefs.SetInt("Cash", 300);
        }
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 300);

        if (PlayerPrefs.GetInt("CurentLevel") == PlayerPrefs.GetInt("UnlockedLevel"))
        {
            PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
        }
        LevelCompleteStuff();
    }
    private void LevelCompleteStuff()
    {

        // Level 9 is the last index (Next also stops at 9), so the next button is hidden there.
        if (PlayerPrefs.GetInt("CurentLevel") == 9)
        {
            nextbtn.gameObject.SetActive(false);
        }
        GameWinPanel.gameObject.SetActive(true);
        // Resets timeScale in case the level ended while it was slowed.
        Time.timeScale = 1f;

        AddsCalling.LevelCompleted();

        GoogleAnalyticsV4.instance.LogScreen("Complete Level : " + currentLevel);

    }

    /// <summary>
    /// CancelInvoke drops any pending scheduled call to Next before moving on. The level index
    /// rises by one up to 9, and the reload then reads it in Awake.
    /// </summary>
    public void Next()
    {
        CancelInvoke("Next");
        if (PlayerPrefs.GetInt("CurentLevel") < 9)
        {
            PlayerPrefs.SetInt("CurentLevel", PlayerPrefs.GetInt("CurentLevel") + 1);
        }

        Restart();


    }
    /// <summary>
    /// A near-zero timeScale slows the countdown, physics and Invoke delays to a crawl. Resume
    /// restores timeScale 1 and full volume.
    /// </summary>
    public void Pause()
    {
        AudioListener.volume = 0;
        Time.timeScale = 0.001f;
        PausePanel.gameObject.SetActive(true);

        AddsCalling.Pause();
    }
    public void Resume()
    {
        AudioListener.volume = 1;
        Time.timeScale = 1f;
        PausePanel.gameObject.SetActive(false);

    }
    /// <summary>
    /// Reloading "GamePlayMain" re-runs Awake and Start, which pick up whatever CurentLevel is
    /// saved at that moment.
    /// </summary>
    public void Restart()
    {
        Time.timeScale = 1;

        StartCoroutine(Loading("GamePlayMain"));
    }

    public void Menu()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        loading.gameObject.SetActive(true);
        StartCoroutine(Loading("Main Menu"));
    }
    /// <summary>
    /// Slows time to 0.001 instead of restoring it, so whatever is behind the failure panel nearly
    /// stops.
    /// </summary>
    public void GameOver()
    {

        GameFailedPanel.gameObject.SetActive(true);
        Time.timeScale = 0.001f;


        AddsCalling.LevelFailed();

        GoogleAnalyticsV4.instance.LogScreen("Failed Level : " + currentLevel);
    }
    public void SkipOpen()
    {
        SkipPanel.gameObject.SetActive(true);
    }
    /// <summary>
    /// Does nothing while offline. Otherwise it advances CurentLevel and UnlockedLevel together,
    /// capped at level 9, reloads the active scene at once, and then calls
    /// AddsCalling.RewardedVideo.
    /// </summary>
    public void SkipYes()
    {

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        if (PlayerPrefs.GetInt("CurentLevel") < 9)
        {
            PlayerPrefs.SetInt("CurentLevel", PlayerPrefs.GetInt("CurentLevel") + 1);
            PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
        }
        Time.timeScale = 1;
        loading.gameObject.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        AddsCalling.RewardedVideo();
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so timeScale is set to 1 first. Without that, a call made
    /// from the 0.001 failure state would wait far longer than 2.5 seconds.
    /// </summary>
    IEnumerator Loading(string levelName)
    {
        Time.timeScale = 1;
        loading.gameObject.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        if (PlayerPrefs.GetInt("isAdsoff") == 0 && levelName != "Main Menu")
        {
            SceneManager.LoadScene(levelName);
        }
        else
        {
            SceneManager.LoadScene(levelName);
        }
    }

    /// <summary>
    /// The first call only opens the extra-time panel. Any later call logs and fails the level
    /// directly.
    /// </summary>
    public void ExtraTimeFunction()
    {
        if (extralivecheck != true)
        {
            ExtraTimePanel.gameObject.SetActive(true);
            extralivecheck = true;
        }
        else
        {
            GoogleAnalyticsV4.instance.LogScreen("Time's UP At :" + PlayerPrefs.GetInt("megamode"));

            GameOver();
        }
    }
    /// <summary>
    /// Adds 30 seconds to whatever is left: a timer at 0 becomes 30 and shows "0:30". Resetting
    /// Gameover lets the timer fail the level again when it runs out.
    /// </summary>
    public void ExtraTimeYes()
    {
        ExtraTimePanel.gameObject.SetActive(false);
        Timer = Timer + 30;
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Gameover = true;

    }

    public void ExtraTimeNo()
    {
        Time.timeScale = 1;
        ExtraTimePanel.gameObject.SetActive(false);

        GameOver();
    }
    /// <summary>
    /// Does nothing while offline. With no Cash key, GetInt reads 0, so the balance becomes 300.
    /// </summary>
    public void FreeCash_Fun()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 300);

        AddsCalling.RewardedVideo();

    }

    /// <summary>
    /// Invoke delays are in scaled time, so these two-second waits stretch out if timeScale is
    /// slowed before they fire.
    /// </summary>
    public void LevelUpAfterTime()
    {
        Invoke("LevelCompletefunction", 2f);
    }
    public void LevelFailedAfterTime()
    {
        Invoke("GameOver", 2f);
    }
    /// <summary>
    /// Acts only when the touched object is named exactly "Door". The Animator's open and close
    /// bools are set together so the door switches to its open state.
    /// </summary>
    public void Door_Fun()
    {
        col = Player.GetComponent<Conditioner>().colObj.gameObject;

        if (col.gameObject.name == "Door")
        {
            col.GetComponent<Animator>().SetBool("close", false);
            col.GetComponent<Animator>().SetBool("open", true);
            doorBtn.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Dispatches on the exact name of the touched object. The action button is hidden afterwards
    /// even when no name matches.
    /// </summary>
    public void ActionBtn_Fun()
    {
        col = Player.GetComponent<Conditioner>().colObj.gameObject;

        if (col.gameObject.name == "Customize")
        {
            // Child 9 of the customization panel shows the current cash, and Buy_Stuff refreshes
            // the same text.
            CustomizationPanel.GetChild(9).GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Cash").ToString();

            // Hides the player and follow camera and shows the station's children 1 and 3.
            // Stuff_Fun later finds the clothing groups under child 1.
            instance.Player.gameObject.SetActive(false);
            col.transform.GetChild(1).gameObject.SetActive(true);
            col.transform.GetChild(3).gameObject.SetActive(true);
            instance.playerCam.gameObject.SetActive(false);
            instance.Player_Cnt_ActiveFalse(false);
            instance.CustomizationPanel.gameObject.SetActive(true);
            instance.CustomizationPanel.transform.GetChild(0).gameObject.SetActive(true);
            MiniMap.gameObject.SetActive(false);
            MissionBrief.transform.parent.gameObject.SetActive(false);
        }
        else if (col.gameObject.name == "CarEnter1")
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.EnterCar1;
            TimeLtlineController.GetComponent<TimelineController>().Play();

            // Hands control to car1, lets physics move it, and points the minimap at the car with
            // its own marker hidden. ExitCarBtnFun undoes the control and map parts.
            car1.GetComponent<RCC_CarControllerV3>().canControl = true;
            car1.GetComponent<Rigidbody>().isKinematic = false;
            MiniMap.GetChild(0).GetComponent<MapCanvasController>().playerTransform = car1;
            car1.GetComponent<MapMarker>().isActive = false;
        }
        else if (col.gameObject.name == "CarEnter2")
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.EnterCar2;
            TimeLtlineController.GetComponent<TimelineController>().Play();

            car2.GetComponent<RCC_CarControllerV3>().canControl = true;
            car2.GetComponent<Rigidbody>().isKinematic = false;
            MiniMap.GetChild(0).GetComponent<MapCanvasController>().playerTransform = car2;
            car2.GetComponent<MapMarker>().isActive = false;
        }
        else if (col.gameObject.name == "Dinner")
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.Level10Dinner;
            TimeLtlineController.GetComponent<TimelineController>().Play();
            col.gameObject.SetActive(false);
        }
        else if (col.gameObject.name == "OfficeRoom")
        {
            col.gameObject.SetActive(false);
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.SitInOffice;
            TimeLtlineController.GetComponent<TimelineController>().Play();
        }
        else if (col.gameObject.name == "Clue1")
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.Clue1;
            TimeLtlineController.GetComponent<TimelineController>().Play();

            // Only the brief text changes here, and the Clue1 object stays active, so it can be
            // triggered again.
            MissionBrief.text = "There is nothing special here.. You must Check Upstairs..!!";
        }
        else if (col.gameObject.name == "Clue2")
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.Clue2;
            TimeLtlineController.GetComponent<TimelineController>().Play();
            col.gameObject.SetActive(false);
        }
        else if (col.gameObject.name == "ScanningDesk")
        {
            // Opens the ID picker, whose buttons call CheckId.
            IdChoosePanel.gameObject.SetActive(true);
        }
        else if (col.gameObject.name == "gangster2")
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.TheifCaught;
            TimeLtlineController.GetComponent<TimelineController>().Play();
        }

        Actionbtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reverses the Customize branch of ActionBtn_Fun, so col must still be that station. At level
    /// 0, leaving customization overwrites the worn items with shirt 1, pents 1, tie 0 and shoes 0,
    /// and completes the level two seconds later.
    /// </summary>
    public void CustomizeBackFunc()
    {
        Player.gameObject.SetActive(true);
        col.transform.GetChild(1).gameObject.SetActive(false);
        col.transform.GetChild(3).gameObject.SetActive(false);
        playerCam.gameObject.SetActive(true);
        Player_Cnt_ActiveFalse(true);
        CustomizationPanel.gameObject.SetActive(false);
        CustomizationPanel.transform.GetChild(0).gameObject.SetActive(false);

        if (currentLevel == 0)
        {
            PlayerPrefs.SetInt("Shirts", 1);
            PlayerPrefs.SetInt("Pents", 1);
            PlayerPrefs.SetInt("Tie", 0);
            PlayerPrefs.SetInt("Shoes", 0);
            LevelUpAfterTime();
        }
    }

    /// <summary>
    /// Shows only child a of the group named obj under the station's child 1. It then shows panel
    /// child 6 (select) when the item is owned, or children 7 and 8 (buy, with the price in 8's
    /// text) when it is not. Example: "Shirts" with a = 1 is owned from Start, so child 6 appears.
    /// "Hats" with a = 0 shows HatsPrices[0] until bought. Any other obj leaves all three hidden.
    /// </summary>
    public void Stuff_Fun(int a, string obj)
    {
        for (int i = 0; i < col.transform.GetChild(1).Find(obj).childCount; i++)
        {
            col.transform.GetChild(1).Find(obj).GetChild(i).gameObject.SetActive(false);
        }

        col.transform.GetChild(1).Find(obj).GetChild(a).gameObject.SetActive(true);

        CustomizationPanel.GetChild(7).gameObject.SetActive(false);
        CustomizationPanel.GetChild(8).gameObject.SetActive(false);
        CustomizationPanel.GetChild(6).gameObject.SetActive(false);

        if (obj == "Shirts")
        {
            if (PlayerPrefs.GetInt("ShirtsOwned" + a) == 1)
            {
                CustomizationPanel.GetChild(6).gameObject.SetActive(true);
            }
            else
            {
                CustomizationPanel.GetChild(7).gameObject.SetActive(true);
                CustomizationPanel.GetChild(8).gameObject.SetActive(true);
                CustomizationPanel.GetChild(8).GetChild(0).GetComponent<Text>().text = ShirtsPrices[a].ToString();
            }
        }
        else if (obj == "Pents")
        {
            if (PlayerPrefs.GetInt("PentsOwned" + a) == 1)
            {
                CustomizationPanel.GetChild(6).gameObject.SetActive(true);
            }
            else
            {
                CustomizationPanel.GetChild(7).gameObject.SetActive(true);
                CustomizationPanel.GetChild(8).gameObject.SetActive(true);
                CustomizationPanel.GetChild(8).GetChild(0).GetComponent<Text>().text = PentsPrices[a].ToString();
            }
        }
        else if (obj == "Tie")
        {
            if (PlayerPrefs.GetInt("TieOwned" + a) == 1)
            {
                CustomizationPanel.GetChild(6).gameObject.SetActive(true);
            }
            else
            {
                CustomizationPanel.GetChild(7).gameObject.SetActive(true);
                CustomizationPanel.GetChild(8).gameObject.SetActive(true);
                CustomizationPanel.GetChild(8).GetChild(0).GetComponent<Text>().text = TiePrices[a].ToString();

            }
        }
        else if (obj == "Shoes")
        {
            if (PlayerPrefs.GetInt("ShoesOwned" + a) == 1)
            {
                CustomizationPanel.GetChild(6).gameObject.SetActive(true);
            }
            else
            {
                CustomizationPanel.GetChild(7).gameObject.SetActive(true);
                CustomizationPanel.GetChild(8).gameObject.SetActive(true);
                CustomizationPanel.GetChild(8).GetChild(0).GetComponent<Text>().text = ShoesPrices[a].ToString();

            }
        }
        else if (obj == "Hats")
        {
            if (PlayerPrefs.GetInt("HatsOwned" + a) == 1)
            {
                CustomizationPanel.GetChild(6).gameObject.SetActive(true);
            }
            else
            {
                CustomizationPanel.GetChild(7).gameObject.SetActive(true);
                CustomizationPanel.GetChild(8).gameObject.SetActive(true);
                CustomizationPanel.GetChild(8).GetChild(0).GetComponent<Text>().text = HatsPrices[a].ToString();

            }
        }
        // Stored even when obj matches no category, so Select_Stuff and Buy_Stuff then do nothing
        // but refresh their UI.
        stuff_Index = a;
        stuff_name = obj;
    }

    /// <summary>
    /// Saves the worn index under the category key and hides the select button. Ownership is not
    /// checked here; only Stuff_Fun decides whether this button appears.
    /// </summary>
    public void Select_Stuff()
    {
        if (stuff_name == "Shirts")
        {

            PlayerPrefs.SetInt("Shirts", stuff_Index);
        }
        else if (stuff_name == "Pents")
        {

            PlayerPrefs.SetInt("Pents", stuff_Index);
        }
        else if (stuff_name == "Tie")
        {

            PlayerPrefs.SetInt("Tie", stuff_Index);
        }
        else if (stuff_name == "Shoes")
        {

            PlayerPrefs.SetInt("Shoes", stuff_Index);
        }
        else if (stuff_name == "Hats")
        {

            PlayerPrefs.SetInt("Hats", stuff_Index);
        }



        CustomizationPanel.GetChild(6).gameObject.SetActive(false);

    }
    /// <summary>
    /// With 600 cash and a price of 500, the item is marked owned, worn at once, cash drops to 100
    /// and the buy UI hides. With a price of 700, the not-enough-cash panel opens and nothing is
    /// saved. The cash text is refreshed in both cases.
    /// </summary>
    public void Buy_Stuff()
    {
        if (stuff_name == "Shirts")
        {
            if (PlayerPrefs.GetInt("Cash") >= ShirtsPrices[stuff_Index])
            {
                PlayerPrefs.SetInt("ShirtsOwned" + stuff_Index, 1);
                PlayerPrefs.SetInt("Shirts", stuff_Index);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - ShirtsPrices[stuff_Index]);
                CustomizationPanel.GetChild(7).gameObject.SetActive(false);
                CustomizationPanel.GetChild(8).gameObject.SetActive(false);
            }
            else
            {
                NotEnoughCashPanel.gameObject.SetActive(true);
            }
        }
        else if (stuff_name == "Pents")
        {
            if (PlayerPrefs.GetInt("Cash") >= PentsPrices[stuff_Index])
            {
                PlayerPrefs.SetInt("PentsOwned" + stuff_Index, 1);
                PlayerPrefs.SetInt("Pents", stuff_Index);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - PentsPrices[stuff_Index]);
                CustomizationPanel.GetChild(7).gameObject.SetActive(false);
                CustomizationPanel.GetChild(8).gameObject.SetActive(false);
            }
            else
            {
                NotEnoughCashPanel.gameObject.SetActive(true);
            }
        }
        else if (stuff_name == "Tie")
        {
            if (PlayerPrefs.GetInt("Cash") >= TiePrices[stuff_Index])
            {
                PlayerPrefs.SetInt("TieOwned" + stuff_Index, 1);
                PlayerPrefs.SetInt("Tie", stuff_Index);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - TiePrices[stuff_Index]);
                CustomizationPanel.GetChild(7).gameObject.SetActive(false);
                CustomizationPanel.GetChild(8).gameObject.SetActive(false);
            }
            else
            {
                NotEnoughCashPanel.gameObject.SetActive(true);
            }
        }
        else if (stuff_name == "Shoes")
        {
            if (PlayerPrefs.GetInt("Cash") >= ShoesPrices[stuff_Index])
            {
                PlayerPrefs.SetInt("ShoesOwned" + stuff_Index, 1);
                PlayerPrefs.SetInt("Shoes", stuff_Index);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - ShoesPrices[stuff_Index]);
                CustomizationPanel.GetChild(7).gameObject.SetActive(false);
                CustomizationPanel.GetChild(8).gameObject.SetActive(false);
            }
            else
            {
                NotEnoughCashPanel.gameObject.SetActive(true);
            }
        }
        else if (stuff_name == "Hats")
        {
            if (PlayerPrefs.GetInt("Cash") >= HatsPrices[stuff_Index])
            {
                PlayerPrefs.SetInt("HatsOwned" + stuff_Index, 1);
                PlayerPrefs.SetInt("Hats", stuff_Index);
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - HatsPrices[stuff_Index]);
                CustomizationPanel.GetChild(7).gameObject.SetActive(false);
                CustomizationPanel.GetChild(8).gameObject.SetActive(false);
            }
            else
            {
                NotEnoughCashPanel.gameObject.SetActive(true);
            }
        }
        CustomizationPanel.GetChild(9).GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Cash").ToString();
    }

    /// <summary>
    /// i == 1 reads CarConditioner and i == 2 reads CarConditioner1 on col's parent, which must be
    /// the car the player entered. Any other i does nothing. The car's Rigidbody is left
    /// non-kinematic.
    /// </summary>
    public void ExitCarBtnFun(int i)
    {
        if (i == 1)
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.ExitCar1;
            TimeLtlineController.GetComponent<TimelineController>().Play();

            col.transform.parent.GetComponent<RCC_CarControllerV3>().canControl = false;

            Player.SetPositionAndRotation(col.transform.parent.GetComponent<CarConditioner>().playerPos.position,
            col.transform.parent.GetComponent<CarConditioner>().playerPos.rotation);

            MiniMap.GetChild(0).GetComponent<MapCanvasController>().playerTransform = Player;
            car1.GetComponent<MapMarker>().isActive = true;
        }
        else if (i == 2)
        {
            TimeLtlineController.GetComponent<TimelineController>().Cutscene = Cutscene.ExitCar2;
            TimeLtlineController.GetComponent<TimelineController>().Play();

            col.transform.parent.GetComponent<RCC_CarControllerV3>().canControl = false;

            Player.SetPositionAndRotation(col.transform.parent.GetComponent<CarConditioner1>().playerPos.position,
            col.transform.parent.GetComponent<CarConditioner1>().playerPos.rotation);

            MiniMap.GetChild(0).GetComponent<MapCanvasController>().playerTransform = Player;
            car2.GetComponent<MapMarker>().isActive = true;
        }
    }

    /// <summary>
    /// A pick of 2 is the correct one. A first wrong pick makes wrongId 1, and 3.5 s later child 3
    /// hides and child 4 shows. A second wrong pick makes it 2, which also fails the level two
    /// seconds after that. wrongId is never reset in this class.
    /// </summary>
    public void CheckId(int a)
    {
        if (a == 2)
        {
            print("true");
            Invoke("TrueId", 3f);
        }
        else
        {
            wrongId++;
            Invoke("ChoosePanelSliderFalse", 3.5f);
        }
    }

    void ChoosePanelSliderFalse()
    {
        IdChoosePanel.GetChild(3).gameObject.SetActive(false);

        if (wrongId > 0)
        {
            IdChoosePanel.GetChild(4).gameObject.SetActive(true);
            if (wrongId >= 2)
            {
                LevelFailedAfterTime();
            }
        }
    }

    /// <summary>
    /// Runs three seconds after a correct pick and swaps the panel to its child 5.
    /// </summary>
    void TrueId()
    {
        IdChoosePanel.GetChild(3).gameObject.SetActive(false);
        IdChoosePanel.GetChild(4).gameObject.SetActive(false);
        IdChoosePanel.GetChild(5).gameObject.SetActive(true);
    }

    /// <summary>
    /// Restores only timeScale. Audio volume is left as it was.
    /// </summary>
    public void TimeResume()
    {
        Time.timeScale = 1;
    }

    public void HornBtn_Fun()
    {

        if (!HornON)
        {
            car1.GetComponent<CarConditioner>().Lights.gameObject.SetActive(true);
            HornON = true;
        }
        else if (HornON)
        {
            car1.GetComponent<CarConditioner>().Lights.gameObject.SetActive(false);
            HornON = false;
        }

    }
}
