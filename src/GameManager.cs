/*
 * Runs the game's top-level flow as a state machine: Awake maps each GAMESTATE value to init,
 * update and release delegates, Update runs the current state's update every frame, and assigning
 * state runs the old release and then the new init. Start enters LOADING, which fills spawn pools
 * and moves on to TITLE; a tap there starts PLAYGAME. WAITFORDEAD saves records, shows the
 * game-over menu after three seconds and moves to DEAD, where button handlers lead to replay, the
 * shop, the free-gift box or the prize. It also runs the pause countdown, rewarded ads, review
 * prompts, free-gift timers and a saved quality setting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using VoxelBusters.NativePlugins;
using System.Text;

/// <summary>
/// PAUSE holds Time.timeScale at 0; RESUME_ING covers the countdown before timeScale returns to 1.
/// </summary>
public enum PAUSESTATE { PLAY, PAUSE, RESUME_ING }
/// <summary>
/// LOW turns off shadows and shows lowObject; the choice is stored in PlayerPrefs as its int value.
/// </summary>
public enum PERFORMANCEMODE { HIGH, LOW }


public class GameManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so other scripts can use it once this object has woken.
    /// </summary>
    static public GameManager instance { get; private set; }

    public Player player;
    public PlayerDB playerDB;
    public MeshMove title;

    GameObject currentPlayer;
    int playerIndex;
    public GameObject[] spawnObjects;
    /// <summary>
    /// Parallel to spawnObjects: spawnObjectCount[a] is the pool size registered for
    /// spawnObjects[a], so it needs at least as many entries.
    /// </summary>
    public int[] spawnObjectCount;

    [HeaderAttribute("TItleMenu"), Space(10)]
    public TweenColor titleBg;
    public GameObject tapToPlayObject;
    public Transform lastPosObject;
    public GameObject quitPanel;

    [HeaderAttribute("New Game Link"), Space(10)]
    public UIDownloadTexture newGameLinkImage;
    /// <summary>
    /// Link read from the downloaded popup text; it is emptied when the link is clicked or closed.
    /// </summary>
    string _newGameLink;

    [HeaderAttribute("PlayMenu"), Space(10)]
    public LabelMove scoreLabelMove;
    public GameObject titleObject;
    public GameObject tapToPlayOnGame;
    public GameObject pauseButton;
    public UISprite resumeCountObj;

    [HeaderAttribute("WaitForDeadMenu"), Space(10)]
    public GameObject gameOverMenu;
    public GameObject freeGiftMenu;
    public UILabel freeGiftLabel;
    public GameObject freeGiftWaitMenu;
    public UILabel freeGiftWaitLabel;

    public GameObject winAprizeMenu;
    public GameObject earnPrizeMenu;
    public GameObject replayMenuAds;
    public GameObject replayMenuNoAds;
    public TweenColor[] gameOverTween;
    bool freegift;

    /// <summary>
    /// Coins granted when a rewarded video finishes.
    /// </summary>
    public int movieAdsBonus;

    /// <summary>
    /// Minutes to wait before each successive free gift, indexed by RecordManager's freeGiftIndex;
    /// every use clamps the index to the last entry, so later gifts all wait 360 minutes.
    /// </summary>
    int[] freeGiftGap = { 0, 3, 6, 30, 60, 180, 360 };


    /// <summary>
    /// Starts at 1, so the first DeadInit reaches 2 and shows an interstitial. After that reset the
    /// count runs 0, 1, 2, so one interstitial shows every second death.
    /// </summary>
    int deadCount = 1;

    public GAMESTATE _state = GAMESTATE.NONE;
    public GAMESTATE state {
        get {
            return _state;
        }
        set {
            // Assigning the current state again skips release and init, and only the field is
            // rewritten.
            if (_state != value) {
                // Each state assigned must have entries in both dictionaries, or the indexer
                // throws KeyNotFoundException.
                dicStateRelease[_state]();
                dicStateInit[value]();
            }

            _state = value;
        }
    }

    Dictionary<GAMESTATE, System.Action> dicStateInit = new Dictionary<GAMESTATE, System.Action>();
    Dictionary<GAMESTATE, System.Action> dicStateUpdate = new Dictionary<GAMESTATE, System.Action>();
    Dictionary<GAMESTATE, System.Action> dicStateRelease = new Dictionary<GAMESTATE, System.Action>();

    public string unityAdsKey = string.Empty;
    public int targetFrameRate = 60;

    public PAUSESTATE pauseState = PAUSESTATE.PLAY;

    /// <summary>
    /// Seconds of play before the first review prompt; after the first prompt DeadInit lowers it to
    /// 180.
    /// </summary>
    public float reviewShowTime = 600;
    /// <summary>
    /// Deaths counted toward reviewDeadCount since the last prompt, counted only while no review is
    /// recorded.
    /// </summary>
    int currentExecuteDeadCount;
    public int reviewDeadCount = 20;
    float reviewCheckTime;

    public GameObject reviewPanel;
    public GameObject reviewButton;

    public GameObject shopObject;
    public GameObject openBox;
    public GameObject openCharacter;

    void Awake() {
        Application.targetFrameRate = targetFrameRate;

        NPBinding.NotificationService.CancelAllLocalNotification();
        NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.Badge |
            NotificationType.Sound | NotificationType.Alert);


        // Set before any Start runs, so other objects can rely on it from their Start methods.
        instance = this;

        dicStateInit[GAMESTATE.NONE] = None;
        dicStateUpdate[GAMESTATE.NONE] = None;
        dicStateRelease[GAMESTATE.NONE] = None;

        dicStateInit[GAMESTATE.LOADING] = LoadingInit;
        dicStateUpdate[GAMESTATE.LOADING] = LoadingUpdate;
        dicStateRelease[GAMESTATE.LOADING] = LoadingRelease;

        dicStateInit[GAMESTATE.TITLE] = TitleInit;
        dicStateUpdate[GAMESTATE.TITLE] = TitleUpdate;
        dicStateRelease[GAMESTATE.TITLE] = TitleRelease;

        dicStateInit[GAMESTATE.PLAYGAME] = PlayGameInit;
        dicStateUpdate[GAMESTATE.PLAYGAME] = PlayGameUpdate;
        dicStateRelease[GAMESTATE.PLAYGAME] = PlayGameRelease;

        dicStateInit[GAMESTATE.WAITFORDEAD] = WaitForDeadInit;
        dicStateUpdate[GAMESTATE.WAITFORDEAD] = WaitForDeadUpdate;
        dicStateRelease[GAMESTATE.WAITFORDEAD] = WaitForDeadRelease;

        dicStateInit[GAMESTATE.DEAD] = DeadInit;
        dicStateUpdate[GAMESTATE.DEAD] = DeadUpdate;
        dicStateRelease[GAMESTATE.DEAD] = DeadRelease;

        dicStateInit[GAMESTATE.SHOP_CHARACTER] = ShopCharacterInit;
        dicStateUpdate[GAMESTATE.SHOP_CHARACTER] = ShopCharacterUpdate;
        dicStateRelease[GAMESTATE.SHOP_CHARACTER] = ShopCharacterRelease;

        dicStateInit[GAMESTATE.OPEN_BOX] = OpenBoxInit;
        dicStateUpdate[GAMESTATE.OPEN_BOX] = OpenBoxUpdate;
        dicStateRelease[GAMESTATE.OPEN_BOX] = OpenBoxRelease;

        dicStateInit[GAMESTATE.OPEN_CHARACTER] = OpenCharacterInit;
        dicStateUpdate[GAMESTATE.OPEN_CHARACTER] = OpenCharacterUpdate;
        dicStateRelease[GAMESTATE.OPEN_CHARACTER] = OpenCharacterRelease;

        Advertisement.Initialize(unityAdsKey, false);
    }

    void Start() {

        // _state starts at NONE, so this assignment runs NONE's empty release and then
        // LoadingInit.
        state = GAMESTATE.LOADING;

        StartCoroutine(ResolutionProcess());

        // Defaults to LOW when nothing is saved; InitPerformance writes the value back.
        performanceMode = (PERFORMANCEMODE)PlayerPrefs.GetInt("performanceMode", (int)PERFORMANCEMODE.LOW);
        InitPerformance();

        if (!RecordManager.instance.writeReview) {
            reviewButton.SetActive(true);
        } else {
            reviewButton.SetActive(false);
        }

        reviewCheckTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// After one second, screens at least 3840 pixels tall drop to 75% resolution and those at
    /// least 2560 tall drop to 50%; for example 1440x2560 becomes 720x1280 full screen.
    /// </summary>
    IEnumerator ResolutionProcess() {
        yield return new WaitForSeconds(1f);
        if (Screen.height >= 3840) {
            Screen.SetResolution((int)(Screen.width * 0.75f), (int)(Screen.height * 0.75f), true);
        } else if (Screen.height >= 2560) {
            Screen.SetResolution((int)(Screen.width * 0.5f), (int)(Screen.height * 0.5f), true);
        }
        yield break;
    }

    void Update() {

        dicStateUpdate[state]();
    }

    #region None
    void None() {

    }
    #endregion

    #region Loading
    void LoadingInit() {
        StartCoroutine(SpawnerInit());
    }

    IEnumerator SpawnerInit() {
        // Registers each pool, then waits in fixed-update steps until Spawner reports its setup is
        // done, before building lines and leaving LOADING.
        for (int a = 0; a < spawnObjects.Length; a++) {
            Spawner.Register(spawnObjects[a], spawnObjectCount[a], ObjectCache.Type.Recycle);
        }
        Spawner.Init();
        while (!Spawner.finishedSpawnerInit) {
            yield return new WaitForFixedUpdate();
        }

        LineBlockManagerNew.instance.InitLines();

        // TITLE is entered before the popup download, so the menu does not wait on the network.
        state = GAMESTATE.TITLE;

        WWW www = new WWW("http://Valbezo.example/popup/crossyraider.txt");
        yield return www;
        // Expected text: a first line "1" turns the popup on, the second line is the link and an
        // optional third line is the image URL; without a third line the image is reloaded.
        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text)) {
            string[] lines = www.text.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.None);

            if (lines[0] == "1") {
                _newGameLink = lines[1];
                if (lines.Length > 2) {
                    newGameLinkImage.URL = lines[2];
                } else {
                    newGameLinkImage.Reload();
                }
            }
        }
    }

    void LoadingUpdate() {

    }

    /// <summary>
    /// Runs when LOADING hands over to TITLE; it enables the camera and shows the banner five
    /// seconds later.
    /// </summary>
    void LoadingRelease() {

        CameraManager.instance.enabled = true;

        StartCoroutine(CreateBanner());
    }

    IEnumerator CreateBanner() {
        yield return new WaitForSeconds(5f);
        GoogleMobileAdsManager.instance.ShowSmartBanner();
    }



    #endregion

    #region Title

    void TitleInit() {
        StartCoroutine(GameInit());
        CharacterInit();

        if (newGameLinkImage.IsReady()) {
            newGameLinkImage.ActiveNewGameLink();
        }

        // Forces a full garbage collection each time the title is entered.
        System.GC.Collect();
    }

    IEnumerator GameInit() {
        if (SoundManager.instance) {
            SoundManager.instance.PlayMusic(CHARACTER.JONES);
        }

        titleObject.SetActive(true);

        tapToPlayObject.SetActive(true);

        titleBg.ResetToBeginning();
        titleBg.PlayForward();
        title.gameObject.SetActive(true);

        pauseButton.SetActive(false);

        gameOverMenu.SetActive(false);

        RecordManager.instance.score = 0;

        CameraManager.instance.Init();
        LineBlockManagerNew.instance.InitLines();

        // Places the best-score marker at z = bestscore - 4 (a best of 25 gives z 21), the same -4
        // offset as the start position in CharacterInit; with no best score the marker is moved
        // 100 units down.
        if (RecordManager.instance.bestscore > 0) {
            lastPosObject.position = new Vector3(3.0f, 0, RecordManager.instance.bestscore - 4);
        } else {
            lastPosObject.position = Vector3.down * 100;
        }

        yield return null;
    }

    void TitleUpdate() {
        if (UICamera.isOverUI) {
            return;
        }

        // A tap outside the UI starts play through PlayGame.
        if (Input.GetButtonDown("Fire1")) {
            PlayGame();

        }

        // Escape first closes an open review panel; otherwise it toggles the quit panel.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Debug.Log(reviewPanel.activeSelf);
            if (!reviewPanel.activeSelf) {
                quitPanel.SetActive(!quitPanel.activeSelf);
            } else {
                reviewPanel.SetActive(false);
            }
        }
    }

    public void OnClickNewGameLink() {
        Application.OpenURL(_newGameLink);

        OnCloseNewGameLink();
    }

    public void OnCloseNewGameLink() {
        newGameLinkImage.CloseNewGameLink();
        _newGameLink = string.Empty;
    }

    void TitleRelease() {


    }

    #endregion

    #region PlayGame

    void PlayGameInit() {
        pauseButton.SetActive(true);

        if (SoundManager.instance) {
            // Music is chosen as CHARACTER value characterIndex + 1, so character 0 maps to the
            // enum value after 0; FadeOutMusic is then called at the end of this method.
            SoundManager.instance.PlayMusic((CHARACTER)(RecordManager.instance.characterIndex + 1));
        }

        // Requested here so the full-screen ad is loaded by the time DeadInit may show it.
        GoogleMobileAdsManager.instance.RequestFullBanner();

        titleObject.SetActive(false);

        tapToPlayObject.SetActive(false);

        scoreLabelMove.MoveToTarget();

        if (SoundManager.instance) {
            SoundManager.instance.FadeOutMusic();
        }

    }

    void PlayGameUpdate() {
        if (UICamera.isOverUI) {
            return;
        }
        // While paused, Escape or a tap starts the resume countdown.
        if (pauseState == PAUSESTATE.PAUSE) {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Fire1")) {
                ResumeGame();
            }
        }

    }

    void PlayGameRelease() {
    }

    public void PauseGame() {

        // During RESUME_ING this does nothing, so the countdown cannot be interrupted by the pause
        // button.
        if (pauseState == PAUSESTATE.PLAY) {
            tapToPlayOnGame.SetActive(true);
            pauseState = PAUSESTATE.PAUSE;
            Time.timeScale = 0;
        } else if (pauseState == PAUSESTATE.PAUSE) {
            ResumeGame();
        }
    }

    public void ResumeGame() {
        pauseState = PAUSESTATE.RESUME_ING;
        tapToPlayOnGame.SetActive(false);

        // Uses the string overloads so StopCoroutine can find a countdown already running;
        // repeated calls restart it rather than running two at once.
        StopCoroutine("ResumeGameProcess");
        StartCoroutine("ResumeGameProcess");
    }

    /// <summary>
    /// Shows sprites "number_03", "number_02" and "number_01" for one second each, timed with
    /// unscaledDeltaTime because timeScale is 0. It then restores timeScale and waits one fixed
    /// step before setting PLAY.
    /// </summary>
    IEnumerator ResumeGameProcess() {
        float deltaTime = 0;
        resumeCountObj.gameObject.SetActive(true);
        for (int a = 0; a < 3; a++) {

            deltaTime = 0;
            resumeCountObj.spriteName = "number_0" + (3 - a);
            while (deltaTime < 1.0f) {
                deltaTime += Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }
        }

        Time.timeScale = 1;
        yield return new WaitForFixedUpdate();
        pauseState = PAUSESTATE.PLAY;
        resumeCountObj.gameObject.SetActive(false);
    }

    public void ShowUnityAds() {
        earnPrizeMenu.SetActive(false);

        // The callback restores timeScale for every result, but only a finished video adds
        // movieAdsBonus coins.
        Advertisement.Show("rewardedVideoZone", new ShowOptions {
            resultCallback = result => {
                Time.timeScale = 1f;
                if (result == ShowResult.Finished) {
                    RecordManager.instance.coin += movieAdsBonus;
                }
            }
        });
    }
    #endregion

    #region WaitForDead
    IEnumerator WaitForDeadProcess() {
        pauseButton.gameObject.SetActive(false);

        // Records are saved before the three-second delay, so they are stored even if the menu
        // never appears.
        RecordManager.instance.UpdateKey();
        RecordManager.instance.SaveData();

        yield return new WaitForSeconds(3f);

        gameOverMenu.SetActive(true);

        // With at least 100 coins the prize offer shows; otherwise the ad offer shows only if a
        // rewarded video is ready.
        if (RecordManager.instance.coin >= 100) {
            winAprizeMenu.SetActive(true);
            earnPrizeMenu.SetActive(false);
        } else {
            winAprizeMenu.SetActive(false);
            if (Advertisement.IsReady("rewardedVideoZone")) {
                earnPrizeMenu.SetActive(true);
            }
        }
        replayMenuNoAds.SetActive(false);
        replayMenuAds.SetActive(true);
        for (int a = 0; a < gameOverTween.Length; a++) {
            gameOverTween[a].ResetToBeginning();
            gameOverTween[a].PlayForward();
        }

        int freeGiftIndex = Mathf.Min(RecordManager.instance.freeGiftIndex, freeGiftGap.Length - 1);

        System.DateTime freeGiftTime = RecordManager.instance.FreeGiftTime();
        System.TimeSpan timeDiff = System.DateTime.Now - freeGiftTime;

        // The gift is open once more minutes have passed than the gap. For example, at index 3 (30
        // minutes) with 12 minutes passed, the wait label reads "Free Gift in 18m".
        if (timeDiff.TotalMinutes > freeGiftGap[freeGiftIndex]) {
            freeGiftMenu.SetActive(true);
            freeGiftWaitMenu.SetActive(false);
            freeGiftLabel.text = "Free Gift";
        } else {
            freeGiftMenu.SetActive(false);
            freeGiftWaitMenu.SetActive(true);

            // Remaining minutes use only the Hours and Minutes parts. With a 180-minute gap and 1
            // h 10 min passed, min is 110, which prints "Free Gift in 1:50".
            int hour = timeDiff.Hours;
            int min = hour * 60 + timeDiff.Minutes;

            min = freeGiftGap[freeGiftIndex] - min;

            StringBuilder msg = new StringBuilder();

            if (min > 60) {
                msg.AppendFormat("Free Gift in {0}:{1:D2}", min / 60, min % 60);
                freeGiftWaitLabel.text = msg.ToString();
            } else {
                msg.AppendFormat("Free Gift in {0}m", min);
                freeGiftWaitLabel.text = msg.ToString();
            }
        }

        // DEAD is entered only after the menu is set up; scores are reported after the switch.
        state = GAMESTATE.DEAD;

        GameServiceManager.instance.ReportScore(RecordManager.instance.score);
        GameServiceManager.instance.ReportPointProgress(RecordManager.instance.score);
    }
    void WaitForDeadInit() {
        StartCoroutine(WaitForDeadProcess());
    }

    void WaitForDeadUpdate() {

    }

    void WaitForDeadRelease() {
    }

    #endregion

    #region Dead
    void DeadInit() {

        deadCount++;

        // Reset to 0 rather than 1, so after the first interstitial one shows on every second
        // death.
        if (deadCount == 2) {
            deadCount = 0;


            GoogleMobileAdsManager.instance.ShowFullBanner();

            Debug.LogWarning("=================== Show =====================");
        }

        if (!RecordManager.instance.writeReview) {
            currentExecuteDeadCount++;
            Debug.Log((Time.realtimeSinceStartup - reviewCheckTime) + " === " + currentExecuteDeadCount + "  /  " + reviewDeadCount);
            // A prompt needs both reviewShowTime seconds since the last check and reviewDeadCount
            // deaths; both counters then reset, and later prompts need only 180 seconds.
            if (Time.realtimeSinceStartup - reviewCheckTime > reviewShowTime && currentExecuteDeadCount >= reviewDeadCount) {
                reviewCheckTime = Time.realtimeSinceStartup;
                currentExecuteDeadCount = 0;
                reviewPanel.SetActive(true);
                reviewShowTime = 180f;
            }
        }

    }

    public void ReviewActive() {
        reviewPanel.SetActive(true);
    }

    /// <summary>
    /// Opens the store page and records the review; Start then hides the review button on later
    /// launches, and DeadInit stops counting toward prompts.
    /// </summary>
    public void ReviewGame() {
        ShowReview();

        RecordManager.instance.WriteReview();

        reviewPanel.SetActive(false);
        reviewButton.SetActive(false);
    }

    public void ReviewCancel() {
        reviewPanel.SetActive(false);
    }


    void DeadUpdate() {
        // Escape closes an open review panel; otherwise it returns to the title.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (!reviewPanel.activeSelf) {
                ReplayGame();
            } else {
                reviewPanel.SetActive(false);
            }
        }
    }

    void DeadRelease() {

    }
    #endregion

    #region ShopCharacter
    void ShopCharacterInit() {
        titleObject.SetActive(false);
        shopObject.SetActive(true);
    }

    void ShopCharacterUpdate() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            ReplayGame();
        }
    }

    void ShopCharacterRelease() {

    }

    #endregion

    #region OpenBox
    /// <summary>
    /// Shows the box screen in place of the game-over menu; OpenBoxRelease hides it when the state
    /// changes again.
    /// </summary>
    void OpenBoxInit() {
        openBox.SetActive(true);
        gameOverMenu.SetActive(false);
    }

    void OpenBoxUpdate() {

    }

    void OpenBoxRelease() {
        openBox.SetActive(false);
    }

    #endregion

    #region OpenCharacter
    void OpenCharacterInit() {
        openCharacter.SetActive(true);
        gameOverMenu.SetActive(false);
    }

    void OpenCharacterUpdate() {

    }

    void OpenCharacterRelease() {
        openCharacter.SetActive(false);
    }
    #endregion

    public void CharacterInit() {
        // Every run starts the chosen character at the same fixed position.
        player.Init(RecordManager.instance.characterIndex, new Vector3(3f, -0.25f, -4f));
    }

    public void PlayGame() {
        CharacterInit();
        state = GAMESTATE.PLAYGAME;
        title.Hide();

        titleObject.SetActive(false);
        shopObject.SetActive(false);
    }

    /// <summary>
    /// Entering TITLE runs GameInit and CharacterInit; if the state is already TITLE, the setter
    /// skips them and only the shop is hidden.
    /// </summary>
    public void ReplayGame() {
        state = GAMESTATE.TITLE;
        shopObject.SetActive(false);
    }

    public void ShowRank() {
        GameServiceManager.instance.ShowLeaderboardUI(eLeaderboardTimeScope.WEEK);
    }

    public void ShowShareBox() {

        string msg = "My top is " + RecordManager.instance.score;
        ShareManager.instance.ShareDialogWithScreenShot(msg);
    }

    public void ShowAchievement() {


        GameServiceManager.instance.ShowAchievementsUI();
    }

    public void ShowPrize() {
        state = GAMESTATE.OPEN_CHARACTER;
        gameOverMenu.SetActive(false);
    }

    public void ShowReview() {
        Application.OpenURL("market://details?id=com.valbezo.brickyraider");
    }

    public void OpenShop() {
        state = GAMESTATE.SHOP_CHARACTER;
    }

    /// <summary>
    /// The index is read before NextFreeGiftTime, and the notification uses the following gap. For
    /// example, at index 2 the next index is 3, so it fires after 30 * 60 = 1800 seconds.
    /// </summary>
    public void FreeGift() {
        state = GAMESTATE.OPEN_BOX;
        int freeGiftIndex = Mathf.Min(RecordManager.instance.freeGiftIndex, freeGiftGap.Length - 1);
        RecordManager.instance.NextFreeGiftTime(0);
        freeGiftIndex = Mathf.Min(freeGiftIndex + 1, freeGiftGap.Length - 1);

        NPBinding.NotificationService.ScheduleLocalNotification(CreateNotification(freeGiftGap[freeGiftIndex] * 60, eNotificationRepeatInterval.NONE));
        freeGiftMenu.SetActive(false);
    }

    /// <summary>
    /// Builds a one-off local notification that fires _fireAfterSec seconds from now, with separate
    /// iOS and Android display settings.
    /// </summary>
    CrossPlatformNotification CreateNotification(long _fireAfterSec, eNotificationRepeatInterval _repeatInterval) {
        // Construct notification dictionary
        IDictionary _customData = new Dictionary<string, string>();
        _customData["data"] = "add what is required";

        // iOS specific properties
        CrossPlatformNotification.iOSSpecificProperties _iOSProperties = new CrossPlatformNotification.iOSSpecificProperties();
        _iOSProperties.HasAction = true;
        _iOSProperties.AlertAction = "alert action";

        // Android specific properties
        CrossPlatformNotification.AndroidSpecificProperties _androidProperties = new CrossPlatformNotification.AndroidSpecificProperties();
        _androidProperties.ContentTitle = "Crossy Raider";
        _androidProperties.TickerText = "You have received a free gift!";
        _androidProperties.CustomSound = "Notification.mp3";
        _androidProperties.LargeIcon = "Icon128x128.png";

        // Construct notification
        CrossPlatformNotification _notification = new CrossPlatformNotification()
        {
            AlertBody = "Play game to get a Free Gift!",
            FireDate = System.DateTime.Now.AddSeconds(_fireAfterSec),
            RepeatInterval = _repeatInterval,
            UserInfo = _customData,
            iOSProperties = _iOSProperties,
            AndroidProperties = _androidProperties
        };

        return _notification;
    }

    public void QuitGame() {
        Application.Quit();
        Debug.LogWarning("Quit!");
    }

    public void QuitCancel() {
        quitPanel.SetActive(false);
    }

    /// <summary>
    /// The default is overwritten in Start by the saved or default PlayerPrefs value.
    /// </summary>
    PERFORMANCEMODE performanceMode = PERFORMANCEMODE.LOW;

    public GameObject highObject;
    public GameObject lowObject;
    public Light directionalLight;

    /// <summary>
    /// Flips between the two modes; InitPerformance applies and saves the result.
    /// </summary>
    public void PerformanceChange() {
        if (performanceMode == PERFORMANCEMODE.LOW) {
            performanceMode = PERFORMANCEMODE.HIGH;
        } else {
            performanceMode = PERFORMANCEMODE.LOW;
        }

        InitPerformance();
    }

    /// <summary>
    /// Applies the mode to the scene objects and shadows, then saves it, so the choice persists
    /// across launches.
    /// </summary>
    void InitPerformance() {
        if (performanceMode == PERFORMANCEMODE.LOW) {
            highObject.SetActive(false);
            lowObject.SetActive(true);
            directionalLight.shadows = LightShadows.None;
        } else {
            highObject.SetActive(true);
            lowObject.SetActive(false);
            directionalLight.shadows = LightShadows.Hard;
        }

        PlayerPrefs.SetInt("performanceMode", (int)performanceMode);
    }
}
