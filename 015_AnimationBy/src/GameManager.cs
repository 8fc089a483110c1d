/*
 * Runs a wire-cutting bomb minigame in Unity. A menu starts a level, and a popup shows a wire
 * order for a set time. The player must then cut the shown wires in a chained order before an
 * optional timer runs out. StartLevel draws two permutations, initialOrder and finalOrder, that
 * colour the popup and the wires; OnWireClick walks through them with nextWire and counts wireCut
 * down until a win or loss. Update drives the popup timer and the level clock each frame, while
 * winning leads to the score screen and losing leads to the ranking, with panels switched through
 * currentCamera.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Model.User;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Injected by Zenject; gives the tutorial puzzle state, the clock used when the menu play
    /// button is pressed, and the perks that receive the win coins.
    /// </summary>
    [Inject] Model.User.User m_user;
    [Inject] AudioManager m_audioManager;

    [Header("Menus")]
    [SerializeField] private GameObject Menu;
    [SerializeField] private GameObject Game;
    [SerializeField] private GameObject Score;
    [SerializeField] private GameObject Ranking;

    [Header("Main Menu")]
    [SerializeField] private Button menuPlayButton;
    
    [Header("Popup")]
    [SerializeField] private GameObject popUpCanvas;
    [SerializeField] private GameObject[] popUpWires;
    [SerializeField] private Button popUpPlayButton;
    
    [Header("Level")]
    [SerializeField] private GameObject gameCanvas;
    [SerializeField] private int pointsPerLevel;
    [SerializeField] private int initialLevel;
    [SerializeField] private GameObject gameScore;
    [SerializeField] private Text gamePoints;
    [SerializeField] private Animator pointsAnimator;
    [SerializeField] private AudioSource winAudioSource;
    [SerializeField] private Text clockText;

    [SerializeField] private GameObject[] wires;
    [SerializeField] private Button[] wiresButtons;
    [SerializeField] private GameObject[] wiresCut;
    [SerializeField] private GameObject[] wiresCutTips;
    [SerializeField] private GameObject[] wiresCutTipsBack;
    /// <summary>
    /// Indexed by the values in finalOrder, so it needs at least as many entries as the largest
    /// wire amount any level can draw.
    /// </summary>
    [SerializeField] private ColorData[] colors;
 
    [SerializeField] private GameObject animGameOver;
    [SerializeField] private AnimationClip gameOverAnimation;
    
    [Header("Score")]
    [SerializeField] private Text scorePoints;
    [SerializeField] private Button playAgainButton;
    [SerializeField] private Button facebookShare;
    
    [Header("Sounds")]
    [SerializeField] private AudioSource bombAudioPlayer;
    [SerializeField] private AudioSource wiresAudioPlayer;
    [SerializeField] private AudioClip explosion;
    [SerializeField] private AudioClip cutWire;
    [SerializeField] private AudioClip bombTimer;
    
    [Header ("LevelConfig")]
    [SerializeField] private LevelConfig levels;
    [Header("Timer")]
    [SerializeField] private bool globalUseTimersForLevels = false;

    [Header("Ranking")]
    [Space]
    [SerializeField] private Button[] openRankingButtons;
    [SerializeField] private Button closeRankingButton;
    [SerializeField] private string playerName;
    [SerializeField] private RankingFields[] rankingFields;

    [Header("Fake Players")]
    [Space]
    [SerializeField] private Players[] fakePlayers;

    /// <summary>
    /// Set in Awake only by the GameManager that survives the duplicate check.
    /// </summary>
    public static GameManager instance;

    /// <summary>
    /// Records which of the Menu, Game or Score panels EnableCurrentCamera should bring back, for
    /// example after the ranking is closed.
    /// </summary>
    private Cameras currentCamera;

    private int currentScore;
    /// <summary>
    /// Seconds left on the level clock; Countdown lowers it by the frame time and treats zero or
    /// less as a loss.
    /// </summary>
    private float time;

    private float popUpTime;
    /// <summary>
    /// Seconds the order popup has been visible; OnClickPlayMenu resets it and PopUpCountdown
    /// raises it.
    /// </summary>
    private float timeSeeingPopup;

    private int wireAmount;
    /// <summary>
    /// Reset to zero in StartLevel and used as the count of uncut wires for the round.
    /// </summary>
    private int wireCut = 0;
    private int initialPoints = 0;

    private bool enableCountdown;
    private bool enablePopupCountdown;

    /// <summary>
    /// Holds the initialOrder value that the next correct cut must have; it starts at the level's
    /// forcedFirstWireIndex.
    /// </summary>
    private int nextWire = 0;
    private int currentLevel = 0;
    /// <summary>
    /// Starts at -1 so that Countdown always sees a new second on its first tick and writes the
    /// clock text.
    /// </summary>
    private int previousSecond = -1;
    private int maxWireAmount;

    private int[] initialOrder;
    /// <summary>
    /// Both arrays are permutations of 0..wireAmount-1, indexed by wire slot: initialOrder colours
    /// the popup and is matched against nextWire, while finalOrder colours the wires and gives the
    /// next nextWire.
    /// </summary>
    private int[] finalOrder;

    private enum Cameras
    {
        Menu = 0,
        Game = 1,
        Score = 2
    }

    [System.Serializable]
    public class ColorData
    {
        public Color colorData;
        public string colorName;
    }

    [System.Serializable]
    public class Players
    {
        public string name;
        public int score;
    }

    [System.Serializable]
    public class RankingFields
    {
        public Text name;
        public Text score;
    }

    void Awake()
    {
        // When a second GameManager exists, this object destroys itself and returns before
        // touching instance or the UI.
        int count = FindObjectsOfType<GameManager>().Length;
        if (count != 1) { Destroy(gameObject); return; }

        instance = this;

        scorePoints.text = "0";
        Ranking.SetActive(false);
        
        PopulateRanking();
    }

    void Start()
    {
        currentCamera = Cameras.Menu;

        menuPlayButton.onClick.AddListener(() => 
        {
            // The menu button reports a tutorial event and calls OpenNew only when LastOpened
            // returns "bomb2"; in both cases it then starts the level through OnClickPlayMenu.
            string lastOpen = m_user.Tutorial.PuzzlesState.LastOpened(m_user.Meta.Time.UnixTimestamp + 900);
            
            if (lastOpen == "bomb2")
            {
                AppMetrica.Instance.ReportEvent($"{AppMetricaEvents.TUTORIAL}Modal_Bomb_Game_Accepted");
                m_user.Tutorial.PuzzlesState.OpenNew();
            }
            else
            {
                AppMetrica.Instance.ReportEvent($"{AppMetricaEvents.PLAY_CLICKED}Menu");
            }
            OnClickPlayMenu();
        });
        popUpPlayButton.onClick.AddListener(OnClickPlayPopup);
        playAgainButton.onClick.AddListener(() => 
        {
            AppMetrica.Instance.ReportEvent(AppMetricaEvents.BOMB_RESTART);
            OnClickPlayMenu();
        });

        // Each ranking button gets its own listener, and each one opens the ranking panel and
        // reports the same event.
        foreach(Button btn in openRankingButtons)
            btn.onClick.AddListener(()=>
            {
                SetRankingCameraOn();
                AppMetrica.Instance.ReportEvent($"{AppMetricaEvents.BOMB_LEADERBOARD}Menu");
            });
        closeRankingButton.onClick.AddListener(()=>SetRankingCameraOff());

        //FACEBOOK CURRENTLY UN-OPERATIONAL
        facebookShare.onClick.AddListener(() => 
        {
            AppMetrica.Instance.ReportEvent(AppMetricaEvents.BOMB_FB_SHARE);

            FacebookShare();
        });

        // Indexes four popup wires directly, so popUpWires needs at least four entries; StartLevel
        // later shows only the ones the level uses.
        popUpWires[0].SetActive(false);
        popUpWires[1].SetActive(false);
        popUpWires[2].SetActive(false);
        popUpWires[3].SetActive(false);

        SetInitialClockText();
    }
    
    void Update()
    {
        // The level's timer waits while the order popup is shown.
        if (enableCountdown && !enablePopupCountdown)
        {
            int second = previousSecond;
            Countdown();
            // The timer bip is played with PlayOneShot once a whole second while under five
            // seconds, as the clock's second changes.
            if (time < 5 && previousSecond != second)
                PlayTimerBip();
        }

        if (enablePopupCountdown)
        {
            PopUpCountdown();
        }
        
    }

    void Countdown()
    {
        // The clock text changes only when the whole second changes, and it shows seconds modulo
        // 60, so timers of 60 seconds or more wrap around in the display.
        if (time > 0)
        {
            time -= Time.deltaTime;

            var seconds = Mathf.FloorToInt(time);
            if (seconds != previousSecond)
            {
                previousSecond = seconds;
                var negativeTime = seconds % 60;
                var negativeTimeStr = negativeTime.ToString();
                negativeTimeStr = negativeTimeStr.PadLeft(2, '0');
                clockText.text = "00:00:" + negativeTimeStr;
                // For example, with lostAtNSecondsRemaining 30, reaching second 20 gives 30-20 =
                // 10, which turns the clock red once, and timePassed is 30-1-20 = 9 for the timer
                // event.
                var timePassed = levels.Levels[currentLevel].lostAtNSecondsRemaining - 1 - negativeTime;
                if (levels.Levels[currentLevel].lostAtNSecondsRemaining - negativeTime == 10)
                {
                    AppMetrica.Instance.ReportEvent($"{AppMetricaEvents.GAME}Bomb_stage{currentLevel + 1}_10 second");
                    clockText.color = Color.red;
                }
                if (time < 10)
                    AppMetrica.Instance.ReportEvent($"{AppMetricaEvents.TIMER}Bomb_stage{currentLevel + 1}_{timePassed}");
            }
            
        }
        // This also runs on the tick where the subtraction first reaches zero; clearing
        // enableCountdown stops Update from calling it again, so the explosion and LoseState start
        // once.
        if (time <= 0)
        {
            time = 0;
            clockText.text = "00:00:00";
            PlayExplosion();
            enableCountdown = false;
            StartCoroutine(LoseState("time run out"));
        }

    }

    void PopUpCountdown()
    {
        // Once the level's timeToShowWireOrder has passed, the popup closes by itself exactly as
        // if its play button were pressed.
        timeSeeingPopup += Time.deltaTime;
        if (timeSeeingPopup >= GetLevelTimeToShowWireOrder(currentLevel))
            OnClickPlayPopup();
    }

    void StartLevel(int index)
    {
        LevelConfig.Level currentLevelConfig = levels.Levels[index];

        currentCamera = Cameras.Game;
        wireCut = 0;

        nextWire = currentLevelConfig.forcedFirstWireIndex;
        // The int overload of Random.Range excludes its upper bound, so the +1 makes maxWireAmount
        // reachable; min 2 and max 4 give 2, 3 or 4 wires.
        wireAmount = Random.Range(currentLevelConfig.minWireAmount, currentLevelConfig.maxWireAmount + 1);

        initialOrder = RandomArray(wireAmount);
        finalOrder = RandomArray(wireAmount);

        if (globalUseTimersForLevels || currentLevelConfig.useTimerForLevel)
        {
            time = GetLevelTime(index);
            enableCountdown = true;
            clockText.gameObject.SetActive(true);
            // The clock turned red near the end of an earlier round starts white again.
            clockText.color = Color.white;
        }
        else
        {
            clockText.gameObject.SetActive(false);
        }

        enablePopupCountdown = false;

        // This loop runs over every wire slot; finalOrder only has wireAmount entries, so only
        // the shown wires are coloured. Wires cut in the last level are shown whole again.
        for (int i = 0; i < wires.Length; i++)
        {
            wires[i].transform.GetChild(0).gameObject.SetActive(true);
            wiresCut[i].SetActive(false);
            if (i < wireAmount)
            {
                wiresButtons[i].image.color = colors[finalOrder[i]].colorData;
                wiresCut[i].GetComponent<Image>().color = colors[finalOrder[i]].colorData;
                wiresCutTips[i].GetComponent<Image>().color = colors[finalOrder[i]].colorData;
                wiresCutTipsBack[i].GetComponent<Image>().color = colors[finalOrder[i]].colorData;
                wiresButtons[i].gameObject.SetActive(true);
                // wireCut is counted up once per visible wire and counted down per right cut in
                // OnWireClick, so it holds the number of wires still uncut.
                wireCut++;
            }
            else
            {
                wiresButtons[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < popUpWires.Length; i++)
        {
            if (i < wireAmount)
            {
                popUpWires[i].SetActive(true);
                // Order values 0 to 3 get fixed popup colours; only larger values fall back to the
                // colors array.
                switch (initialOrder[i])
                {
                    case 0:
                        if (initialOrder[i] == 0)
                            popUpWires[i].GetComponent<Image>().color = new Color32(184, 12, 12, 255);
                        break;
                    case 1:
                        if (initialOrder[i] == 1)
                            popUpWires[i].GetComponent<Image>().color = new Color32(239, 239, 77, 255);
                        break;
                    case 2:
                        if (initialOrder[i] == 2)
                            popUpWires[i].GetComponent<Image>().color = new Color32(33, 167, 33, 255);
                        break;
                    case 3:
                        if (initialOrder[i] == 3)
                            popUpWires[i].GetComponent<Image>().color = new Color32(63, 109, 202, 255);
                        break;
                    default:
                        popUpWires[i].GetComponent<Image>().color = colors[initialOrder[i]].colorData;
                        break;
                }
                
            }
            else
            {
                popUpWires[i].SetActive(false);
            }
        }
        // Indexes four slots directly, so each slot's tip back appears only when the level has at
        // least that many wires.
        wiresCutTipsBack[0].SetActive(wireAmount > 0);
        wiresCutTipsBack[1].SetActive(wireAmount > 1);
        wiresCutTipsBack[2].SetActive(wireAmount > 2);
        wiresCutTipsBack[3].SetActive(wireAmount > 3);
    }

    public void OnWireClick(int wireIndex)
    {

        PlayWireCut();

        // wireIndex is the slot number; it indexes wires, wiresCut, initialOrder and finalOrder,
        // so it must be below wireAmount for the order arrays.
        GameObject wireCurrent = wires[wireIndex];
        GameObject wireCurrentCut = wiresCut[wireIndex];

        print("o fio " + wireIndex + "foi cortado por: " + winAudioSource);

        wireCurrent.transform.GetChild(0).gameObject.SetActive(false);
        wireCurrentCut.SetActive(true);

        //Phase One
        if (wireCut == 0)
        {
            enableCountdown = false;
            time = 0;
            StartCoroutine(LoseState("time cut"));
        }
        else
        {
            // Example: initialOrder [2,0,1], finalOrder [1,2,0] and forcedFirstWireIndex 0 require
            // cutting slot 1 first; nextWire then becomes finalOrder[1] = 2, which makes slot 0
            // next, and finalOrder[0] = 1 makes slot 2 last.
            if (initialOrder[wireIndex] == nextWire)
            {
                bool invalidClick = false;
                //Phase Two - check wire color
                if (wireCurrent.GetComponent<Image>().color.Equals(colors[finalOrder[wireIndex]].colorData))
                {
                    // A right cut counts down the wires still uncut; the last one wins.
                    wireCut--;
                    //Win at phase 3
                    if (wireCut == 0)
                    {
                        enableCountdown = false;
                        WinState();
                    }
                    else
                    {
                        // Every right cut except the last adds 10 to the on-screen points; the
                        // last one goes to WinState instead.
                        IncreasePoints(10);
                    }
                   
                    // This still runs after WinState, so nextWire always follows the chain even on
                    // the winning cut.
                    nextWire = finalOrder[wireIndex];
                    AppMetrica.Instance.ReportEvent($"{AppMetricaEvents.BOMB_PERFECT_WIRE}Stage " + (currentLevel + 1));
                }
                else
                {
                    //Lose at phase 2
                    enableCountdown = false;
                    StartCoroutine(LoseState("Phase 2"));
                    AppMetrica.Instance.ReportEvent($"{AppMetricaEvents.BOMB_WRONG_WIRE}Stage " + (currentLevel + 1)); 
                }
            }
            else
            {
                //Lose at phase 1
                enableCountdown = false;

                // On a wrong cut every shown wire whose colour matches its finalOrder colour is
                // shown as cut before the game-over animation.
                for (int i = 0; i < wireAmount; i++)
                {
                    GameObject wireVerify = wires[i];
                    if (wireVerify.GetComponent<Image>().color.Equals(colors[finalOrder[i]].colorData))
                    {
                        // This local is a GameObject and hides the wireCut counter field only
                        // inside this block.
                        GameObject wireCut = wiresCut[i];
                        wireVerify.transform.GetChild(0).gameObject.SetActive(false);
                        wireCut.SetActive(true);
                    }
                }
                    

                StartCoroutine(LoseState("Phase 1"));
                AppMetrica.Instance.ReportEvent($"{AppMetricaEvents.BOMB_WRONG_WIRE}Stage " + (currentLevel + 1));
            }
        }
    }

    void IncreasePoints(int pointAmount)
    {
        print("vai ganhar pontos pq acertou o fio");
        // The displayed text must hold a plain integer, which ResetPoints and this method keep it
        // as.
        int currentPoints = int.Parse(gamePoints.text);

        if (!gameScore.activeInHierarchy)
            gameScore.SetActive(true);

        currentPoints += pointAmount;

        gamePoints.text = currentPoints.ToString();
    }

    IEnumerator PointsWinAnimation()
    {
        int wins = 0;
        // Counts up in steps of 25 every 0.05 seconds until it reaches at least pointsWin;
        // pointsWin 100 shows 25, 50, 75 and 100 over 0.2 seconds, then fires the score screen.
        while(wins < levels.Levels[currentLevel].pointsWin)
        {
            yield return new WaitForSeconds(0.05f);

            wins += 25;
            gamePoints.text = wins.ToString();

            // The animator trigger fires once, on the first step.
            if(wins == 25)
                pointsAnimator.SetTrigger("sumir");
        }

        scorePoints.text = gamePoints.text;
        // Saves the animated total so that PopulateRanking uses it as the player's score.
        currentScore = wins;
        ResetPoints();
        SetScoreCameraOn();
    }

    void ResetPoints()
    {
        gamePoints.text = initialPoints.ToString();
    }

    void SetInitialClockText()
    {
        clockText.text = "00:00:00";
        clockText.color = Color.white;
    }

    float GetLevelTime(int index)
    {
        // The float overload of Random.Range includes both ends, so the level clock starts
        // somewhere within levelTimeRange.x..y.
        float result = Random.Range(levels.Levels[index].levelTimeRange.x, levels.Levels[index].levelTimeRange.y);
        return result;
    }

    float GetLevelTimeToShowWireOrder(int index)
    {
        float result = levels.Levels[index].timeToShowWireOrder;
        return result;
    }

    int GetLevelWireAmount(int index)
    {
        int result = Random.Range(levels.Levels[index].minWireAmount, levels.Levels[index].maxWireAmount);
        return result;
    }

    int GetLevelPoints(int index)
    {
        // Both bounds are the same, so this returns pointsWin unchanged.
        int result = Random.Range(levels.Levels[index].pointsWin, levels.Levels[index].pointsWin);
        return result;
    }

    LevelConfig.Level[] GetLevels()
    {
        return levels.Levels;
    }

    public void WinState()
    {
        AppMetrica.Instance.ReportEvent(AppMetricaEvents.BOMB_WIN);

        // Gives the level's winCoins as coins, tagged with the bomb win event; MetaController is
        // notified only if an instance exists.
        m_user.Perks.AddByType("Bomb", levels.Levels[currentLevel].winCoins, User.PerkType.Coin, AppMetricaEvents.BOMB_WIN);
        MetaController.Instance?.OnNavigComplete();

        popUpCanvas.SetActive(false);
        gameCanvas.SetActive(false);

        clockText.gameObject.SetActive(false);
        DisableCurrentCamera();
        
        // The coroutine runs until its first wait, so this ResetPoints happens before the first
        // count step overwrites the text.
        StartCoroutine(PointsWinAnimation());
        ResetPoints();
    }

    public IEnumerator LoseState(string lostAt)
    {
        AppMetrica.Instance.ReportEvent($"{AppMetricaEvents.BOMB_LOSE}{lostAt}");
        clockText.gameObject.SetActive(false);
        animGameOver.SetActive(true);
        // Waits exactly one play of the game-over clip before hiding the game and showing the
        // ranking.
        yield return new WaitForSeconds(gameOverAnimation.length);

        popUpCanvas.SetActive(false);
        gameCanvas.SetActive(false);
        DisableCurrentCamera();
        animGameOver.SetActive(false);

        // currentCamera is not changed here, so it still names the game screen, and closing the
        // ranking returns there; scorePoints stays hidden.
        SetRankingCameraOn();
        ResetPoints();
    }

    public void NextLevel()
    {
        Debug.Log("jogar denovo");
        // Stops at the last configured level; further calls keep currentLevel on it and only log
        // an error.
        if (currentLevel < levels.Levels.Length - 1)
            currentLevel++;
        else
            Debug.LogError("VOCÊ GANHOU TODOS OS NIVEIS");

    }

    public void OnClickPlayPopup()
    {
        // Reached either from the popup's play button or from PopUpCountdown when time runs out;
        // clearing enablePopupCountdown also lets Update start the level clock.
        popUpCanvas.SetActive(false);
        gameCanvas.SetActive(true);
        enablePopupCountdown = false;
        // StartLevel made the game the current screen, which is now shown.
        EnableCurrentCamera();
    }

    public void OnClickPlayMenu()
    {
        // The popup shows the order that StartLevel draws for the level.
        StartLevel(currentLevel);
        // PopUpCountdown counts timeSeeingPopup up and starts the level once the order was shown long enough.
        enablePopupCountdown = true;
        timeSeeingPopup = 0;

        // The play button stays disabled until SetBombCanvasOn enables it again, so a level cannot
        // be started twice while one is running.
        menuPlayButton.interactable = false;
        popUpCanvas.SetActive(true);
        Menu.SetActive(false);
    }

    public void PlayAgain()
    {
        currentScore = 0;
        
        // Reloading the scene rebuilds every object, which resets all level state, not just the
        // score.
        SceneManager.LoadScene("Bomb");
    }

    public void FacebookShare()
    {

    }

    private void PlayExplosion()
    {
        bombAudioPlayer.PlayOneShot(explosion);
    }

    private void PlayTimerBip()
    {
        bombAudioPlayer.PlayOneShot(bombTimer);
    }

    private void PlayWireCut()
    {
        m_audioManager.TryPlaySound("sound_5", 0.25f);
    }

    private void RestartFromMenu()
    {

    }

    private void RestartFromGame()
    {

    }

    public void SetMenuCameraOn()
    {
        currentCamera = Cameras.Menu;

        ShowMenu();
    }

    /// <summary>
    /// ShowMenu, ShowGame and ShowScore hide all three panels first, so only the requested one is
    /// left visible.
    /// </summary>
    void ShowMenu()
    {
        DisableCurrentCamera();
        Menu.SetActive(true);
    }

    void ShowGame()
    {
        DisableCurrentCamera();
        Game.SetActive(true);
    }

    void ShowScore()
    {
        DisableCurrentCamera();
        Score.SetActive(true);
    }

    public void SetGameCameraOn()
    {
        currentCamera = Cameras.Game;

        ShowGame();
    }

    public void SetBombCanvasOn()
    {
        menuPlayButton.interactable = true;
        popUpCanvas.SetActive(false);
        gameCanvas.SetActive(false);
    }

    public void SetWireOrderPopupOn()
    {
        popUpCanvas.SetActive(true);
    }

    public void SetScoreCameraOn()
    {
        currentCamera = Cameras.Score;
        clockText.gameObject.SetActive(false);
        
        ShowScore();

    }

    /// <summary>
    /// The score text in the ranking is shown only when the ranking was opened from the score
    /// screen.
    /// </summary>
    public void SetRankingCameraOn()
    {
        DisableCurrentCamera();
        Ranking.SetActive(true);
        PopulateRanking();
        scorePoints.gameObject.SetActive(currentCamera == Cameras.Score);
    }

    public void SetRankingCameraOff()
    {
        Ranking.SetActive(false);
        EnableCurrentCamera();
    }

    /// <summary>
    /// Calls the matching Set…CameraOn method, which rewrites currentCamera with the same value and
    /// shows its panel.
    /// </summary>
    public void EnableCurrentCamera()
    {
        switch (currentCamera)
        {
            case Cameras.Menu:
                SetMenuCameraOn();
                break;
            case Cameras.Game:
                SetGameCameraOn();
                break;
            case Cameras.Score:
                SetScoreCameraOn();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides all three panels whatever currentCamera holds; the ranking panel is not touched here.
    /// </summary>
    public void DisableCurrentCamera()
    {
        Menu.SetActive(false);
        Game.SetActive(false);
        Score.SetActive(false);
    }

    /// <summary>
    /// Draws without replacement from 0..wireAmount-1, so each index appears exactly once; for 3
    /// this could give [2,0,1].
    /// </summary>
    int[] RandomArray(int wireAmount)
    {
        int[] indexes = new int[wireAmount];
        List<int> list = new List<int>();
        for (int i = 0; i < wireAmount; ++i) list.Add(i);

        for (int i = 0; i < wireAmount; i++)
        {
            int randomSorted = Random.Range(0, list.Count);
            indexes[i] = list[randomSorted];
            list.RemoveAt(randomSorted);
        }

        return indexes;
    }

    void PopulateRanking()
    {
        //HERE IS THE LEADERBOARD POPULATION
        //CREATE PLAYERS LIST
        var players = new Dictionary<string, int>();
        // Names are dictionary keys, so a later duplicate name replaces the earlier one, and a
        // fake player named like playerName is replaced by currentScore.
        foreach (Players player in fakePlayers)
            players[player.name] = player.score;
        players[playerName] = currentScore;

        //ORGANIZE THE PLAYER LIST
        var items = players.OrderByDescending(entry => entry.Value).ToList();

        //POPULATE THE RANKING
        if (items.Count <= rankingFields.Length)
        {
            for (int i = 0; i < items.Count; i++)
            {
                rankingFields[i].name.text = items[i].Key;  
                rankingFields[i].score.text = items[i].Value.ToString();
            }
        }
        else
        {
            for (int i = 0; i < rankingFields.Length; i++)
            {
                rankingFields[i].name.text = items[i].Key;
                rankingFields[i].score.text = items[i].Value.ToString();
            }
        }
        
    }
}
