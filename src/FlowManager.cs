/*
 * Runs a week-by-week counselling game in one Unity scene by switching UI panels, running fade
 * coroutines and handing text work to TextlineManager. Most steps set currentState and then ask
 * TextlineManager for text; GoToNextState reads currentState to choose the step that follows.
 * Progress is held in merged, eventOccurred, stats, statLevel, weekNum, daycode and dreamTime;
 * ShowResult updates and saves these through SaveLoadManager, and LoadDataToFlow restores them.
 * The daycode stores the week's event as (100 + 5 × event line + run) × 100000, with 19800000 for
 * the tutorial and 19900000 for the farewell week, and most branching reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FlowManager : MonoBehaviour
{

    /// <summary>
    /// Per character, true once that character has left the rotation, through GoodBye_N, GoodBye_E
    /// or the event code 10400000 for index 0. Merged characters are skipped when lines are picked,
    /// hidden on the result screen and counted as already talked to.
    /// </summary>
    private bool[] merged = new bool[4];
    /// <summary>
    /// Counts how many times each of the eight event lines has run. DecideEventOccur adds it to 5 ×
    /// line to get the run digit of daycode, so the fifth run of a line lands on that line's final
    /// code.
    /// </summary>
    private int[] eventOccurred = new int[8];
    /// <summary>
    /// Per character, the number of questions handled this week. InitializeScene resets it, and
    /// GoToNextState compares it with the length of that character's conversation list to decide
    /// whether more remain.
    /// </summary>
    public int[] questionNum = new int[4];

    /// <summary>
    /// Index 0 is the stress value and indexes 1 to 3 belong to the other characters in Character
    /// enum order. ShowResult clamps each one to 0..stats_max; a full index 0 ends the game, and a
    /// full character stat starts a goodbye.
    /// </summary>
    private int[] stats = new int[] { 19, 12, 12, 12 };
    /// <summary>
    /// Quartile band (0 to 3) of each stat, recomputed in ShowResult. The start values match the
    /// start stats: 19 of 36 falls in band 2 and 12 of 24 in band 1. Bands choose events,
    /// backgrounds and status text.
    /// </summary>
    private int[] statLevel = new int[] { 2, 1, 1, 1 };
    private int[] stats_max = new int[] { 36, 24, 24, 24 };

    /// <summary>
    /// Starts at -1 because StartWeek increments it before use, which makes the first week 0, the
    /// tutorial. TutorialButton sets it to 0 so that the tutorial is skipped and play starts at
    /// week 1.
    /// </summary>
    private int weekNum = -1;
    /// <summary>
    /// Exchange budget for the current character pick. CharacterSelect sets it to 2 for Gretel and
    /// 3 otherwise, ChangeStats subtracts its E argument, and at 0 or below the Response step ends
    /// the talk through EndConversation_F.
    /// </summary>
    private int E;
    /// <summary>
    /// Per character, true once picked this week; ShowCharacterSelect hides the matching selection
    /// button.
    /// </summary>
    private bool[] alreadyTalked = new bool[4];
    /// <summary>
    /// Starts at the tutorial code, so a fresh instance behaves as week 0 until DecideEventOccur
    /// runs.
    /// </summary>
    public int daycode = 19800000;
    /// <summary>
    /// This week's pending stat deltas, summed by ChangeStats and only applied to stats in
    /// ShowResult.
    /// </summary>
    public int[] stats_change = new int[4];
    /// <summary>
    /// Face sprite index currently shown for each character; ChangeFace compares against it to skip
    /// repeated requests.
    /// </summary>
    public int[] faceNum = new int[4];

    /// <summary>
    /// Turns left for counselling. GetDreamTime adds the week's grant and each Question spends one;
    /// at zero or below the Question and Response steps end the counsel through EndCounsel_E.
    /// </summary>
    private int dreamTime;
    private int[] maxTime = new int[] { 9, 7, 8, 7, 4, 7, 7, 7, 7, 0,
                                       11,10,10,10, 3, 9, 9,10, 9, 0,
                                        9,10,12,10, 3,10, 9, 9, 9, 0,
                                       10, 9,10,10, 3, 9,10,10, 9, 0 };

    public Sprite[] FaceSprites_D;
    public Sprite[] FaceSprites_A;
    public Sprite[] FaceSprites_G;
    public Sprite[] FaceSprites_C;

    public Image[] Face = new Image[4];
    /// <summary>
    /// Receives the outgoing face sprite in ChangeFace, so that the previous face is still
    /// available while the "change" animation plays.
    /// </summary>
    public Image[] Face2 = new Image[4];

    /// <summary>
    /// Stat popups in pairs: an even index shows a rise and the next odd index shows a fall,
    /// ordered stress first and then characters 1 to 3, as ChangeStats uses them.
    /// </summary>
    public GameObject[] statChanges = new GameObject[8];
    public GameObject[] archiveCards = new GameObject[6];

    public GameObject[] covers = new GameObject[2];
    public GameObject[] eventlines = new GameObject[8];

    public GameObject tutorial;
    public GameObject main;
    public GameObject tutorial_buttons;
    public GameObject loading;
    public GameObject conversation;
    public GameObject ending;
    public GameObject selectCharacter;
    public GameObject selectAnswer;
    public GameObject continueConvButtons;
    public GameObject characterSelectMother;
    public GameObject result;
    public GameObject continueGameButton;
    public GameObject eventline;
    public GameObject archive;

    public Animator fade;
    public Animator dreamTime_anim;
    public Animator[] characters = new Animator[4];
    public Animator[] statChanges_anim = new Animator[8];

    public Text[] weekText;
    public Text dreamTimeText;
    public Text[] answerChoiceText = new Text[3];
    public Text[] statusText = new Text[4];

    public Text eventNameText;
    public Text eventNumText;

    public Image bg;
    public Image[] gaugeContent = new Image[4];
    public Image tree;

    public FlowState currentState;
    public Character currentCharacter;

    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static FlowManager current;

    public Sprite[] main_bgs = new Sprite[6];
    public Sprite[] main_logos_EK = new Sprite[6];
    public Sprite[] main_logos_CN = new Sprite[6];
    public Sprite[] main_logos_TW = new Sprite[6];
    public Sprite[] main_option = new Sprite[6];
    public Sprite[] main_exit = new Sprite[6];
    public Sprite[] main_button = new Sprite[6];

    public Sprite[] bg_tree = new Sprite[4];
    public Sprite[] bg_ending = new Sprite[5];
    public Sprite[] bg_D = new Sprite[4];
    public Sprite[] bg_A = new Sprite[4];
    public Sprite[] bg_G = new Sprite[4];
    public Sprite[] bg_C = new Sprite[4];

    public Sprite[] eventlines_occur = new Sprite[8];

    /// <summary>
    /// Publishes this instance through current and sets the CanvasScaler match mode from the camera
    /// aspect. An aspect wider than 9:16 (0.5625) matches height (1), a narrower one matches width
    /// (0), and exactly 9:16 blends both. The scaler is read from the tutorial panel's parent, so
    /// that parent must carry a CanvasScaler.
    /// </summary>
    void Awake()
    {
        current = this;

        float aspect = Camera.main.aspect;
        if (aspect > 0.5625f)
            tutorial.transform.parent.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        else if (aspect < 0.5625f)
            tutorial.transform.parent.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        else
            tutorial.transform.parent.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
    }

    // Start is called before the first frame update
    void Start()
    {


    }

    /// <summary>
    /// Fades the main menu in, loads any saved run into the fields, which also decides whether the
    /// continue button shows, and then restyles the menu for the latest ending.
    /// </summary>
    void ShowMain()
    {
        fade.SetTrigger("blackIn");
        main.SetActive(true);

        LoadDataToFlow();

        ChangeMainByCurrentEnding();
    }

    public void ChangeMainByCurrentEnding()
    {
        // Index 5 is the main-menu look used when no archive exists. Otherwise the most recent
        // ending index selects one of the six sprite sets.
        int index = 5;
        if (SaveLoadManager.current.ifExistArchiveData())
        {
            index = SaveLoadManager.current.archiveData.recentEnding;
        }

        // The indexes below follow the order in which Unity returns the child Images, so
        // reordering the main-menu hierarchy changes which element gets which sprite. Slots 7 and
        // 8 are the two logo images, and only one of them stays active for the chosen language.
        Image[] images = main.GetComponentsInChildren<Image>();
        images[0].sprite = main_bgs[index];
        images[1].sprite = main_option[index];
        images[2].sprite = main_exit[index];
        images[4].sprite = main_button[index];
        images[6].sprite = main_button[index];
        if (DataManager.Instance.Language == GAME_LANGUAGE.CHINESE_CN)
        {
            images[8].sprite = main_logos_CN[index];
            images[7].gameObject.SetActive(false);
        }
        else if (DataManager.Instance.Language == GAME_LANGUAGE.CHINESE_TW)
        {
            images[8].sprite = main_logos_TW[index];
            images[7].gameObject.SetActive(false);
        }
        else
        {
            images[7].sprite = main_logos_EK[index];
            images[8].gameObject.SetActive(false);
        }
        // Index 5 matches no case, so the tints of images 3 and 5 are left as they are.
        switch (index)
        {
            case 0:
                images[3].color = new Color(0.00f, 0.00f, 0.00f, 0.196f);
                images[5].color = new Color(0.00f, 0.00f, 0.00f, 0.196f);
                break;
            case 1:
                images[3].color = new Color(0.00f, 0.00f, 0.00f, 0.3529f);
                images[3].GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 0.5098f);
                images[5].color = new Color(0.00f, 0.00f, 0.00f, 0.3529f);
                images[5].GetComponentInChildren<Text>().color = new Color(1f, 1f, 1f, 0.5098f);
                break;
            case 2:
                images[3].color = new Color(0.00f, 0.00f, 0.00f, 0.1563f);
                images[5].color = new Color(0.00f, 0.00f, 0.00f, 0.1563f);
                break;
            case 3:
            case 4:
                images[3].color = new Color(0.00f, 0.00f, 0.00f, 0.4705f);
                images[5].color = new Color(0.00f, 0.00f, 0.00f, 0.4705f);
                break;
        }
    }

    /// <summary>
    /// Stops the menu music before the fade, then hands the choice between a new game and
    /// continuing to GameStart.
    /// </summary>
    public void StartPlay(bool newGame)
    {
        SoundManager.current.StopBGM();

        StartCoroutine(GameStart(newGame));
    }

    /// <summary>
    /// After a 2 s fade-out, a new game first asks whether to erase an existing save. If there is
    /// no save but an archive shows a past playthrough, it asks whether to skip the tutorial;
    /// otherwise it goes straight into week 0. Continuing opens the result screen in start mode,
    /// which rebuilds statLevel from the loaded stats without saving again.
    /// </summary>
    IEnumerator GameStart(bool newGame)
    {
        fade.SetTrigger("blackOut");
        yield return new WaitForSeconds(2f);

        main.SetActive(false);
        if (newGame)
        {
            if (SaveLoadManager.current.ifExistFlowData())
                Q_InitializeFlowData();
            else if (SaveLoadManager.current.ifExistArchiveData())
                Q_SkipWeek0();
            else
                StartWeek();
        }
        else
            ShowResult(true);
    }

    void Q_InitializeFlowData()
    {
        //question whether to erase saved data to start a new game
        currentState = FlowState.InitializeFlowData;
        tutorial.SetActive(true);
        TextlineManager.current.DecideText(true);
    }

    /// <summary>
    /// Handles the yes/no buttons that GoToNextState reveals for the two prompts. In
    /// InitializeFlowData, yes moves on to the skip-tutorial prompt and no reloads the scene,
    /// leaving the save as it is. In any other state the game data is reset first. Yes then sets
    /// weekNum to 0 so StartWeek lands on week 1, and ChangeDreamTime(0) redraws the counter after
    /// the reset without triggering an animation.
    /// </summary>
    public void TutorialButton(bool yes)
    {
        tutorial_buttons.SetActive(false);
        if (currentState == FlowState.InitializeFlowData)
        {
            if (yes)
                Q_SkipWeek0();
            else
            {
                tutorial.SetActive(false);
                RestartScene();
            }
        }
        else
        {
            InitializeGameData();
            tutorial.SetActive(false);
            if (yes)
            {
                weekNum = 0;
                ChangeDreamTime(0);
            }

            StartWeek();
        }
    }

    /// <summary>
    /// Sound settings are saved before scene 0 reloads, because the reload discards this scene's
    /// objects.
    /// </summary>
    public void RestartScene()
    {
        SoundManager.current.SaveSoundData();
        SceneManager.LoadScene(0);
    }

    public void QuitGame()
    {
        SoundManager.current.SaveSoundData();
        Application.Quit();
    }

    void Q_SkipWeek0()
    {
        //question whether to skip tutorial week
        tutorial.SetActive(true);
        currentState = FlowState.SkipWeek0;
        TextlineManager.current.DecideText(true);
    }

    /// <summary>
    /// Resets the whole run to its opening values. Per-week values such as questionNum and faces
    /// are left to InitializeScene, which StartWeek calls next.
    /// </summary>
    void InitializeGameData()
    {
        //reset game data
        merged = new bool[4];
        eventOccurred = new int[8];
        stats = new int[] { 19, 12, 12, 12 };
        statLevel = new int[] { 2, 1, 1, 1 };
        weekNum = -1;
        alreadyTalked = new bool[4];
        dreamTime = 0;
        daycode = 19800000;
    }

    /// <summary>
    /// Per-week reset. Every counsel opens on Dorothy, all character objects start hidden, and each
    /// face returns to sprite 0 of its set. Face, faceNum and the four sprite sets must each have
    /// at least four entries.
    /// </summary>
    private void InitializeScene()
    {
        for (int i = 0; i < stats_change.Length; i++)
            stats_change[i] = 0;

        currentCharacter = Character.Dorothy;

        for (int i = 0; i < characters.Length; i++)
            characters[i].gameObject.SetActive(false);

        for (int i = 0; i < alreadyTalked.Length; i++)
            alreadyTalked[i] = false;

        for (int i = 0; i < questionNum.Length; i++)
            questionNum[i] = 0;

        for (int i = 0; i < Face.Length; i++)
        {
            faceNum[i] = 0;
            switch (i)
            {
                case 0:
                    Face[i].sprite = FaceSprites_D[0];
                    break;
                case 1:
                    Face[i].sprite = FaceSprites_A[0];
                    break;
                case 2:
                    Face[i].sprite = FaceSprites_G[0];
                    break;
                case 3:
                    Face[i].sprite = FaceSprites_C[0];
                    break;
            }
        }
    }

    /// <summary>
    /// Sets the current character's face to sprite num from that character's set. The old sprite is
    /// copied into Face2 first, so the "change" animation has both faces. A repeated num returns
    /// early, so the animation is not triggered again.
    /// </summary>
    public void ChangeFace(int num)//uses in subtitle reading
    {
        if (faceNum[(int)currentCharacter] == num)
            return;

        faceNum[(int)currentCharacter] = num;

        Face2[(int)currentCharacter].sprite = Face[(int)currentCharacter].sprite;

        switch (currentCharacter)
        {
            case Character.Dorothy:
                Face[(int)currentCharacter].sprite = FaceSprites_D[num];
                break;
            case Character.Alice:
                Face[(int)currentCharacter].sprite = FaceSprites_A[num];
                break;
            case Character.Gretel:
                Face[(int)currentCharacter].sprite = FaceSprites_G[num];
                break;
            case Character.Cindy:
                Face[(int)currentCharacter].sprite = FaceSprites_C[num];
                break;
        }

        characters[(int)currentCharacter].SetTrigger("change");
    }

    /// <summary>
    /// The order of steps matters: weekNum must be incremented before DecideEventOccur tests
    /// weekNum &lt; 1, and InitializeScene must reset currentCharacter before BeginWeek draws the
    /// background.
    /// </summary>
    void StartWeek()
    {
        SoundManager.current.PlayEffect(1);

        weekNum++;

        InitializeScene();

        //change texts about week
        for (int i = 0; i < weekText.Length; i++)
            weekText[i].text = "WEEK " + weekNum;

        DecideEventOccur();
        ShowEventOnLoading();

        StartCoroutine(BeginWeek());
    }

    /// <summary>
    /// Fills the loading card with the event line's title and its run. The tutorial and farewell
    /// codes show a title with no run label.
    /// </summary>
    void ShowEventOnLoading()
    {
        if (daycode == 19800000)
        {
            eventNameText.text = LanguageManager2.Instance.getText("Tutorial");
            eventNumText.text = string.Empty;
        }
        else if (daycode == 19900000)
        {
            eventNameText.text = LanguageManager2.Instance.getText("Farewell");
            eventNumText.text = string.Empty;
        }
        else
        {
            // Example: 11700000 / 100000 = 117, and 117 % 100 = 17, so the line is 17 / 5 = 3 and
            // the run is 17 % 5 = 2, shown as "3rd".
            int dc = daycode / 100000 % 100;
            int eventlineNum = dc / 5;
            switch (eventlineNum)
            {
                case 0:
                    eventNameText.text = LanguageManager2.Instance.getText("Sweet Home");
                    break;
                case 1:
                    eventNameText.text = LanguageManager2.Instance.getText("Depression and Delusion");
                    break;
                case 2:
                    eventNameText.text = LanguageManager2.Instance.getText("My Little Bunny");
                    break;
                case 3:
                    eventNameText.text = LanguageManager2.Instance.getText("In The Illusion");
                    break;
                case 4:
                    eventNameText.text = LanguageManager2.Instance.getText("Crime and Punishment");
                    break;
                case 5:
                    eventNameText.text = LanguageManager2.Instance.getText("Bloody Rhapsody");
                    break;
                case 6:
                    eventNameText.text = LanguageManager2.Instance.getText("Prince and Princess");
                    break;
                case 7:
                    eventNameText.text = LanguageManager2.Instance.getText("Owner of Shoes");
                    break;
            }

            switch (dc % 5)
            {
                case 0:
                    eventNumText.text = "1st";
                    break;
                case 1:
                    eventNumText.text = "2nd";
                    break;
                case 2:
                    eventNumText.text = "3rd";
                    break;
                case 3:
                    eventNumText.text = "4th";
                    break;
                case 4:
                    eventNumText.text = "Final";
                    break;
            }
        }
    }

    void DecideEventOccur()
    {
        if (weekNum < 1)
            daycode = 19800000;
        else if (merged[1] && merged[2] && merged[3])
        {
            daycode = 19900000;
        }
        else
        {
            bool[] possibleEvent = new bool[8];
            for (int i = 0; i < stats.Length; i++)
            {
                if (merged[i])
                    continue;

                if (i == 0)
                {
                    if (statLevel[i] == 0)
                        possibleEvent[2 * i] = true;
                    else if (statLevel[i] == 3)
                        possibleEvent[2 * i + 1] = true;
                }
                else
                {
                    if (statLevel[i] == 0)
                        possibleEvent[2 * i + 1] = true;
                    else if (statLevel[i] == 3)
                        possibleEvent[2 * i] = true;
                }
            }

            bool evExist = false;
            for (int i = 0; i < possibleEvent.Length; i++)
            {
                if (possibleEvent[i])
                {
                    evExist = true;
                    break;
                }
            }

            List<int> eventOcInt = new List<int>();

            if (!evExist)//if there is no possible sudden event, then pick other someones that will occur sudden event
            {
                for (int i = 0; i < stats.Length; i++)
                {
                    if (merged[i])
                        continue;

                    if (i == 0)
                    {
                        if (statLevel[i] == 1)
                            possibleEvent[2 * i] = true;
                        else
                            possibleEvent[2 * i + 1] = true;
                    }
                    else
                    {
                        if (statLevel[i] == 1)
                            possibleEvent[2 * i + 1] = true;
                        else
                            possibleEvent[2 * i] = true;
                    }
                }
            }

            for (int i = 0; i < possibleEvent.Length; i++)
            {
                if (possibleEvent[i])
                {
                    eventOcInt.Add(i);
                    if (i != 1)
                        eventOcInt.Add(i);
                }
            }

            int evNum = eventOcInt[UnityEngine.Random.Range(0, eventOcInt.Count)];
            int code = 5 * evNum + eventOccurred[evNum] + 100;
            eventOccurred[evNum]++;

            daycode = code * 100000;
        }

        // TextlineManager reads daycode here, so the code must already be final before this call.
        TextlineManager.current.DecideEventText();

        if (daycode == 10400000)
            merged[(int)Character.Dorothy] = true;
    }

    /// <summary>
    /// Grants the week's dream time and shows the grant text. The tutorial gives 5 and the farewell
    /// week gives 4; other weeks start from maxTime and add randomness.
    /// </summary>
    void GetDreamTime()
    {
        int timeToget = 0;
        if (daycode == 19800000)
        {
            timeToget = 5;//when tutorial
        }
        else if (daycode == 19900000)
        {
            timeToget = 4;//when final event
        }
        else
        {
            // Example: daycode 10200000 gives index 2 and maxT 8, so the grant is 8 minus 1 or 2,
            // that is 6 or 7, because the integer Random.Range excludes its upper bound. A base
            // below 5 gains 0 to 2, and a base of 10 or more loses 2 or 3.
            int maxT = maxTime[daycode / 100000 - 100];
            if (maxT < 5)
                timeToget = maxT + UnityEngine.Random.Range(0, 3);
            else if (maxT < 10)
                timeToget = maxT - UnityEngine.Random.Range(1, 3);
            else
                timeToget = maxT - UnityEngine.Random.Range(2, 4);

            // Turns still left reduce the grant: with more than 7 left, Random.Range(1, 2) always
            // yields 1; with more than 3 left, the grant is held between 1 and 6.
            if (dreamTime > 7)
                timeToget = UnityEngine.Random.Range(1, 2);
            else if (dreamTime > 3)
                timeToget = Mathf.Clamp(timeToget, 1, 6);
        }
        ChangeDreamTime(timeToget);

        currentState = FlowState.GetDreamTime;
        TextlineManager.current.DecideText(false);
    }

    /// <summary>
    /// A zero change triggers no animation and only redraws the label.
    /// </summary>
    void ChangeDreamTime(int change)
    {
        if (change < 0)
            dreamTime_anim.SetTrigger("decrease");
        else if (change > 0)
            dreamTime_anim.SetTrigger("increase");
        dreamTime += change;
        dreamTimeText.text = dreamTime.ToString();
    }

    /// <summary>
    /// Shows the loading card between a fade-in and a fade-out (3 s, then 2 s), then opens the
    /// tutorial in week 0 or the counsel in any later week.
    /// </summary>
    IEnumerator BeginWeek()
    {
        conversation.SetActive(false);
        loading.SetActive(true);
        fade.SetTrigger("blackIn");
        yield return new WaitForSeconds(2f + 1f);
        fade.SetTrigger("blackOut");
        yield return new WaitForSeconds(2f);
        loading.SetActive(false);

        if (weekNum < 1)
        {
            Tutorial_1();
        }
        else
        {
            StartCoroutine(BeginCounsel());
        }
    }

    void Tutorial_1()
    {
        currentState = FlowState.Tutorial_1;
        tutorial.SetActive(true);
        TextlineManager.current.DecideText(true);
    }

    IEnumerator BeginCounsel()
    {
        int midNum = daycode / 100000 % 10;
        if (midNum != 9)
        {
            SoundManager.current.PlayBGM(2);
        }
        else
        {
            switch (daycode)
            {
                case 10900000:
                    SoundManager.current.PlayBGM(5);
                    break;
                case 11900000:
                    SoundManager.current.PlayBGM(6);
                    break;
                case 12900000:
                    SoundManager.current.PlayBGM(7);
                    break;
                case 13900000:
                    SoundManager.current.PlayBGM(8);
                    break;
                case 19900000:
                    SoundManager.current.PlayBGM(4);
                    break;
            }
        }

        conversation.SetActive(true);
        ShowBG();
        fade.SetTrigger("blackIn");
        yield return new WaitForSeconds(2f);
        ShowCharacter();
        yield return new WaitForSeconds(2f);
        Monologue();
    }

    void ShowBG()
    {
        //load event BG based on current character
        int midNum = daycode / 100000 % 10;
        // Final and farewell weeks hide the tree and use bg_ending, whose index matches the ending
        // index later used in ShowEnding.
        if (midNum == 9)
        {
            tree.gameObject.SetActive(false);
            switch (daycode)
            {
                case 10900000:
                    bg.sprite = bg_ending[1];
                    break;
                case 11900000:
                    bg.sprite = bg_ending[2];
                    break;
                case 12900000:
                    bg.sprite = bg_ending[3];
                    break;
                case 13900000:
                    bg.sprite = bg_ending[4];
                    break;
                case 19900000:
                    bg.sprite = bg_ending[0];
                    break;
            }
        }
        else
        {
            tree.gameObject.SetActive(true);
            tree.sprite = bg_tree[statLevel[0]];//bg of tree changes depending on the value of stats.stress
            switch (currentCharacter)
            {
                // Dorothy's background depends on how many of characters 1 to 3 are merged (0 to
                // 3). Each other character's background depends on that character's own stat band;
                // both ranges fit the four-sprite arrays.
                case Character.Dorothy:
                    midNum = 0;
                    for (int i = 1; i < merged.Length; i++)
                    {
                        if (merged[i])
                            midNum++;
                    }
                    bg.sprite = bg_D[midNum];
                    break;
                case Character.Alice:
                    bg.sprite = bg_A[statLevel[1]];
                    break;
                case Character.Gretel:
                    bg.sprite = bg_G[statLevel[2]];
                    break;
                case Character.Cindy:
                    bg.sprite = bg_C[statLevel[3]];
                    break;
            }
        }
    }

    /// <summary>
    /// Hides every character and then brings in only the current one, so a previous speaker never
    /// stays on screen.
    /// </summary>
    void ShowCharacter()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].gameObject.SetActive(false);
        }

        characters[(int)currentCharacter].gameObject.SetActive(true);
        characters[(int)currentCharacter].SetTrigger("in");
    }

    void HideCharacter()
    {
        characters[(int)currentCharacter].SetTrigger("out");
    }

    void Monologue()
    {
        currentState = FlowState.Monologue;
        TextlineManager.current.DecideText(false);
    }

    void Tutorial_2()
    {
        tutorial.SetActive(true);
        currentState = FlowState.Tutorial_2;
        TextlineManager.current.DecideText(true);
    }

    IEnumerator Ending_Bad()
    {
        fade.SetTrigger("blackOut");
        yield return new WaitForSeconds(3f);
        ShowEnding();
        fade.SetTrigger("blackIn");
    }

    /// <summary>
    /// Shows one child of the ending panel: child 5 when stress is full, otherwise the child
    /// matching the final or farewell code. These weeks end before ShowResult and SaveEventLine
    /// run, so the run-5 record for the matching odd line is written here. The saved run is then
    /// deleted and the ending index is passed to the archive.
    /// </summary>
    void ShowEnding()
    {
        conversation.SetActive(false);
        ending.SetActive(true);
        for (int i = 0; i < ending.transform.childCount; i++)
        {
            ending.transform.GetChild(i).gameObject.SetActive(false);
        }
        int index = 0;

        if (stats[0] >= stats_max[0])
        {
            ending.transform.GetChild(5).gameObject.SetActive(true);
            index = 5;
            SoundManager.current.PlayBGM(9);
        }
        else switch (daycode)
        {
            case 10900000:
                ending.transform.GetChild(1).gameObject.SetActive(true);
                index = 1;
                PlayerPrefs.SetInt("DS", 5);
                break;
            case 11900000:
                ending.transform.GetChild(2).gameObject.SetActive(true);
                index = 2;
                PlayerPrefs.SetInt("AS", 5);
                break;
            case 12900000:
                ending.transform.GetChild(3).gameObject.SetActive(true);
                index = 3;
                PlayerPrefs.SetInt("GS", 5);
                break;
            case 13900000:
                ending.transform.GetChild(4).gameObject.SetActive(true);
                index = 4;
                PlayerPrefs.SetInt("CS", 5);
                break;
            case 19900000:
                ending.transform.GetChild(0).gameObject.SetActive(true);
                index = 0;
                break;
        }
        PlayerPrefs.Save();

        SaveLoadManager.current.DeleteFlowData();
        SaveLoadManager.current.archiveData.Synchronize(index);
        SaveLoadManager.current.SaveArchiveData();
    }

    IEnumerator GoodBye_E_Start()
    {
        fade.SetTrigger("blink");
        yield return new WaitForSeconds(0.25f);

        switch (daycode)
        {
            case 11400000:
                currentCharacter = Character.Alice;
                break;
            case 12400000:
                currentCharacter = Character.Gretel;
                break;
            case 13400000:
                currentCharacter = Character.Cindy;
                break;
        }

        ShowBG();
        ShowCharacter();
        yield return new WaitForSeconds(2f);
        GoodBye_E();
    }

    /// <summary>
    /// Marks the character merged before the goodbye text, so ShowCharacterSelect hides them
    /// afterwards and later event picks skip them.
    /// </summary>
    void GoodBye_E()
    {
        merged[(int)currentCharacter] = true;
        currentState = FlowState.GoodBye_E;
        TextlineManager.current.DecideText(false);
    }

    /// <summary>
    /// White fade, then the character leaves, then the screen returns and the selection opens; each
    /// step waits 2 s for the previous animation.
    /// </summary>
    IEnumerator GoodBye_E_Finish()
    {
        fade.SetTrigger("whiteOut");
        yield return new WaitForSeconds(2f);
        HideCharacter();
        yield return new WaitForSeconds(2f);
        fade.SetTrigger("whiteIn");
        yield return new WaitForSeconds(2f);
        ShowCharacterSelect();
    }

    /// <summary>
    /// Opens character selection. Merged characters are marked talked to and their buttons hide.
    /// Child 4 starts hidden and appears in regular weeks once anyone has been talked to, but never
    /// in the farewell week. When nobody is left, selection closes and the counsel ends, or the
    /// tutorial continues in week 0.
    /// </summary>
    void ShowCharacterSelect()
    {
        selectCharacter.SetActive(true);
        characterSelectMother.transform.GetChild(4).gameObject.SetActive(false);

        ShowCover();

        // Starts at 1 because index 0 is never marked here; a merged index 0 still appears unless
        // already picked this week.
        for (int i = 1; i < merged.Length; i++)
        {
            if (merged[i])
                alreadyTalked[i] = true;
        }

        bool anyoneLeft = false;
        for (int i = 0; i < alreadyTalked.Length; i++)
        {
            characterSelectMother.transform.GetChild(i).gameObject.SetActive(!alreadyTalked[i]);
            if (!alreadyTalked[i])
                anyoneLeft = true;
        }

        if (weekNum > 0)
        {
            for (int i = 0; i < alreadyTalked.Length; i++)
            {
                if (alreadyTalked[i])
                {
                    characterSelectMother.transform.GetChild(4).gameObject.SetActive(true);
                    break;
                }
            }
            if (daycode == 19900000)
                characterSelectMother.transform.GetChild(4).gameObject.SetActive(false);
        }

        if (!anyoneLeft)
        {
            selectCharacter.SetActive(false);

            if (weekNum > 0)
                EndCounsel_N();
            else
                Tutorial_3();
        }
    }

    void Tutorial_3()
    {
        tutorial.SetActive(true);
        currentState = FlowState.Tutorial_3;
        TextlineManager.current.DecideText(true);
    }

    /// <summary>
    /// Records the pick and resets the exchange budget E. Picking the character already on screen
    /// skips the blink and redraw; any other pick switches first through ChangeSubject. Both paths
    /// then ask a question, or show the character tutorial in week 0.
    /// </summary>
    public void CharacterSelect(int num)
    {
        selectCharacter.SetActive(false);

        alreadyTalked[num] = true;

        if (num == (int)Character.Gretel)
            E = 2;
        else
            E = 3;

        if (num == (int)currentCharacter)
        {
            if (weekNum < 1)
                Tutorial_C();
            else
                Question();
        }
        else
        {
            currentCharacter = (Character)num;
            StartCoroutine(ChangeSubject());
        }
    }

    /// <summary>
    /// Each question costs one turn of dream time before TextlineManager picks the dialogue.
    /// </summary>
    void Question()
    {
        ChangeDreamTime(-1);

        currentState = FlowState.Question;
        TextlineManager.current.DecideDialogue();
    }

    void Tutorial_C()
    {
        tutorial.SetActive(true);
        currentState = FlowState.Tutorial_C;
        TextlineManager.current.DecideText(true);
    }

    IEnumerator ChangeSubject()
    {
        fade.SetTrigger("blink");
        yield return new WaitForSeconds(0.25f);
        ShowBG();
        ShowCharacter();
        yield return new WaitForSeconds(2f);

        if (weekNum < 1)
            Tutorial_C();
        else
            Question();
    }

    /// <summary>
    /// S is added unchanged, while each character delta is clamped to -3..1 before it is added; for
    /// example A = 2 adds 1 and A = -5 adds -3. The popups follow the unclamped sign, which the
    /// clamp never flips. They are skipped for merged characters, although those deltas still
    /// accumulate. The E parameter hides the field of the same name, so the field is written as
    /// this.E.
    /// </summary>
    public void ChangeStats(int S, int A, int G, int C, int E)
    {
        stats_change[0] += S;
        int tA = Mathf.Clamp(A, -3, 1);
        int tG = Mathf.Clamp(G, -3, 1);
        int tC = Mathf.Clamp(C, -3, 1);
        stats_change[1] += tA;
        stats_change[2] += tG;
        stats_change[3] += tC;
        this.E -= E;

        if (S > 0)
        {
            statChanges[0].SetActive(true);
            statChanges_anim[0].SetTrigger("express");
            StartCoroutine(SetFalseStatChanges(0));
        }
        else if (S < 0)
        {
            statChanges[1].SetActive(true);
            statChanges_anim[1].SetTrigger("express");
            StartCoroutine(SetFalseStatChanges(1));
        }

        if (!merged[1])
        {
            if (A > 0)
            {
                statChanges[2].SetActive(true);
                statChanges_anim[2].SetTrigger("express");
                StartCoroutine(SetFalseStatChanges(2));
            }
            else if (A < 0)
            {
                statChanges[3].SetActive(true);
                statChanges_anim[3].SetTrigger("express");
                StartCoroutine(SetFalseStatChanges(3));
            }
        }
        if (!merged[2])
        {
            if (G > 0)
            {
                statChanges[4].SetActive(true);
                statChanges_anim[4].SetTrigger("express");
                StartCoroutine(SetFalseStatChanges(4));
            }
            else if (G < 0)
            {
                statChanges[5].SetActive(true);
                statChanges_anim[5].SetTrigger("express");
                StartCoroutine(SetFalseStatChanges(5));
            }
        }
        if (!merged[3])
        {
            if (C > 0)
            {
                statChanges[6].SetActive(true);
                statChanges_anim[6].SetTrigger("express");
                StartCoroutine(SetFalseStatChanges(6));
            }
            else if (C < 0)
            {
                statChanges[7].SetActive(true);
                statChanges_anim[7].SetTrigger("express");
                StartCoroutine(SetFalseStatChanges(7));
            }
        }
    }

    /// <summary>
    /// Hides a stat popup 3.5 s after ChangeStats shows it.
    /// </summary>
    IEnumerator SetFalseStatChanges(int num)
    {
        yield return new WaitForSeconds(3.5f);
        statChanges[num].SetActive(false);
    }

    /// <summary>
    /// Fills three buttons from the first entry of each answer in the current dialogue, so the
    /// dialogue must offer at least three answers.
    /// </summary>
    void ShowAnswerSelect()
    {
        selectAnswer.SetActive(true);
        ShowCover();
        for (int i = 0; i < 3; i++)
        {
            answerChoiceText[i].text = TextlineManager.current.codeToString(TextlineManager.current.currentDialogue.answer[i][0]);
        }
    }

    public void AnswerSelect(int num)
    {
        selectAnswer.SetActive(false);
        Response(num);
    }

    /// <summary>
    /// TextlineManager shows the reaction to the chosen answer; GoToNextState then decides in the
    /// Response state whether the talk continues.
    /// </summary>
    void Response(int num)
    {
        currentState = FlowState.Response;
        TextlineManager.current.DecideResponse(num);
    }

    void EndCounsel_E()
    {
        currentState = FlowState.EndCounsel_E;
        TextlineManager.current.DecideText(false);
    }

    /// <summary>
    /// Applies -2 to the current character's stat. Only indexes 1 to 3 are passed to ChangeStats,
    /// so nothing changes when the current character is index 0.
    /// </summary>
    void EndConversation_F()
    {
        int[] stat = new int[4];
        stat[(int)currentCharacter] = -2;
        ChangeStats(0, stat[1], stat[2], stat[3], 0);
        currentState = FlowState.EndConversation_F;
        TextlineManager.current.DecideText(false);
    }

    /// <summary>
    /// Music stops and the screen fades out before the week's result is applied and shown.
    /// </summary>
    IEnumerator FinishCounsel()
    {
        SoundManager.current.StopBGM();
        fade.SetTrigger("blackOut");
        yield return new WaitForSeconds(2.5f);
        ShowResult();
    }

    void ContinueConversation()
    {
        currentState = FlowState.ContinueConversation;
        TextlineManager.current.DecideText(false);
    }

    /// <summary>
    /// Clears the last line of text before the next question, which spends another turn.
    /// </summary>
    public void ContinueButton()
    {
        TextlineManager.current.currentText.text = string.Empty;
        continueConvButtons.SetActive(false);
        Question();
    }

    /// <summary>
    /// Clears the last line of text and returns to character selection.
    /// </summary>
    public void StopButton()
    {
        TextlineManager.current.currentText.text = string.Empty;
        continueConvButtons.SetActive(false);
        ShowCharacterSelect();
    }

    void GoodBye_D()
    {
        currentState = FlowState.GoodBye_D;
        TextlineManager.current.DecideText(false);
    }

    /// <summary>
    /// Reached from the GoodBye_D state in the farewell week; it uses a longer 4 s white fade
    /// before the same ShowEnding used by the other endings.
    /// </summary>
    IEnumerator Ending_Happy()
    {
        fade.SetTrigger("whiteOut");
        yield return new WaitForSeconds(4f);
        ShowEnding();
        fade.SetTrigger("whiteIn");
    }

    void EndConversation_N()
    {
        currentState = FlowState.EndConversation_N;
        TextlineManager.current.DecideText(false);
    }

    /// <summary>
    /// Closes selection and ends the week's counsel, even if some characters were not picked.
    /// </summary>
    public void EndCounselButton()
    {
        selectCharacter.SetActive(false);
        EndCounsel_N();
    }

    /// <summary>
    /// Both this and EndCounsel_E lead GoToNextState into FinishCounsel.
    /// </summary>
    void EndCounsel_N()
    {
        currentState = FlowState.EndCounsel_N;
        TextlineManager.current.DecideText(false);
    }

    /// <summary>
    /// Applies this week's deltas to the stats and redraws the gauges and status texts. Merged
    /// characters 1 to 3 are hidden and their stats and bands stay frozen. With start set, as when
    /// continuing a save, it only displays. Otherwise it saves the run and the event-line record,
    /// and in week 0 it opens Tutorial_4.
    /// </summary>
    void ShowResult(bool start = false)
    {
        conversation.SetActive(false);
        result.SetActive(true);

        for (int i = 0; i < stats_change.Length; i++)
        {
            if (merged[i] && i != 0)
            {
                gaugeContent[i].transform.parent.gameObject.SetActive(false);
                continue;
            }

            // Example for a stat with a maximum of 24: 20 + 6 = 26 is clamped to 24. If daycode is
            // that character's fourth-run code, the stat becomes 23 instead.
            int temp = stats[i] + stats_change[i];
            temp = Mathf.Clamp(temp, 0, stats_max[i]);
            if (temp >= stats_max[i] && i > 0)
            {
                int fourthEventCode = i * 1000000 + 10300000;
                if (daycode == fourthEventCode)
                    temp = stats_max[i] - 1;
            }
            stats[i] = temp;
            gaugeContent[i].fillAmount = (float)stats[i] / stats_max[i];

            // Bands are quartiles computed with integer division. For a maximum of 24 the edges
            // are 6, 12 and 18; for 36 they are 9, 18 and 27. A value equal to an edge stays in
            // the lower band.
            if (stats[i] <= stats_max[i] / 4)
                statLevel[i] = 0;
            else if (stats[i] <= stats_max[i] / 2)
                statLevel[i] = 1;
            else if (stats[i] <= stats_max[i] * 3 / 4)
                statLevel[i] = 2;
            else
                statLevel[i] = 3;
        }

        for (int i = 0; i < statLevel.Length; i++)
        {
            // Characters read the integrateLevel table and index 0 reads stressLevel; both are
            // indexed by band, so each needs four entries.
            if (i > 0)
                statusText[i].text = TextlineManager.current.codeToString(TextlineManager.current.integrateLevel[statLevel[i]]);
            else
                statusText[i].text = TextlineManager.current.codeToString(TextlineManager.current.stressLevel[statLevel[i]]);
        }

        if (!start)
        {
            SaveCurrentFlow();
            SaveEventLine();
        }
        if (weekNum < 1 && !start)
            Tutorial_4();
    }

    void Tutorial_4()
    {
        tutorial.SetActive(true);
        currentState = FlowState.Tutorial_4;
        TextlineManager.current.DecideText(true);
    }

    /// <summary>
    /// Full stress ends the game. Otherwise each character is checked in turn through Result_A,
    /// Result_G and Result_C.
    /// </summary>
    public void NextButton()
    {
        result.SetActive(false);

        if (stats[0] >= stats_max[0])
        {
            StartCoroutine(Ending_GameOver());
        }
        else
        {
            Result_A();
        }
    }

    /// <summary>
    /// Result_A, Result_G and Result_C form a chain. A full, unmerged stat starts GoodBye_N for
    /// that character, and GoToNextState then fades out and calls the next check after 3.5 s. With
    /// no goodbye, control passes straight to the next check, and the last one starts the new week.
    /// </summary>
    void Result_A()
    {
        currentState = FlowState.Result_A;
        if (stats[1] >= stats_max[1] && !merged[1])
        {
            currentCharacter = Character.Alice;
            StartCoroutine(GoodBye_N());
        }
        else
        {
            Result_G();
        }
    }

    void Result_G()
    {
        currentState = FlowState.Result_G;
        if (stats[2] >= stats_max[2] && !merged[2])
        {
            currentCharacter = Character.Gretel;
            StartCoroutine(GoodBye_N());
        }
        else
        {
            Result_C();
        }
    }

    void Result_C()
    {
        currentState = FlowState.Result_C;
        if (stats[3] >= stats_max[3] && !merged[3])
        {
            currentCharacter = Character.Cindy;
            StartCoroutine(GoodBye_N());
        }
        else
        {
            StartWeek();
        }
    }

    IEnumerator Ending_GameOver()
    {
        fade.SetTrigger("blackOut");
        yield return new WaitForSeconds(3f);
        ShowEnding();
        fade.SetTrigger("blackIn");
    }

    /// <summary>
    /// Merges the character before the goodbye text, so later result checks and DecideEventOccur
    /// treat them as gone.
    /// </summary>
    IEnumerator GoodBye_N()
    {
        conversation.SetActive(true);
        ShowBG();
        ShowCharacter();
        merged[(int)currentCharacter] = true;
        fade.SetTrigger("blackIn");
        yield return new WaitForSeconds(3f);
        TextlineManager.current.DecideText(false);
    }

    /// <summary>
    /// statLevel is not saved; ShowResult(true) rebuilds it from stats when the run is continued.
    /// </summary>
    void SaveCurrentFlow()
    {
        SaveLoadManager.current.flowData.Synchronize(merged, eventOccurred, stats, weekNum, daycode, dreamTime);
        SaveLoadManager.current.SaveFlowData();
    }

    void LoadDataToFlow()
    {
        if (SaveLoadManager.current.ifExistFlowData())
        {
            SaveLoadManager.current.LoadFlowData();

            merged = SaveLoadManager.current.flowData.merged;
            eventOccurred = SaveLoadManager.current.flowData.eventOccurred;
            stats = SaveLoadManager.current.flowData.stats;
            weekNum = SaveLoadManager.current.flowData.weekNum;
            daycode = SaveLoadManager.current.flowData.daycode;
            dreamTime = SaveLoadManager.current.flowData.dreamTime;
            // Only redraws the counter with the loaded value; a zero change plays no animation.
            ChangeDreamTime(0);

            continueGameButton.SetActive(true);
        }
        else
            continueGameButton.SetActive(false);
    }

    /// <summary>
    /// Shows card i when ending i has occurred. The indexes match those passed to Synchronize in
    /// ShowEnding (0 to 5), so endingOccurred needs at least six entries.
    /// </summary>
    void SynchronizeArchive()
    {
        bool[] temp = SaveLoadManager.current.archiveData.endingOccurred;
        for (int i = 0; i < archiveCards.Length; i++)
            archiveCards[i].SetActive(temp[i]);
    }

    public void GoToArchive()
    {
        SynchronizeArchive();
        StartCoroutine(SwitchToArchive());
    }

    IEnumerator SwitchToArchive()
    {
        fade.SetTrigger("blackOut");
        yield return new WaitForSeconds(2f);
        ending.SetActive(false);
        main.SetActive(false);
        archive.SetActive(true);
        fade.SetTrigger("blackIn");
    }

    /// <summary>
    /// Plays track num + 4. Card 0 gets track 4, as in the farewell week; cards 1 to 4 get tracks 5
    /// to 8, as in the final weeks; and card 5 gets track 9, as on a full-stress ending.
    /// </summary>
    public void ShowCard(int num)
    {
        SoundManager.current.ChangeBGM(num + 4);
        StartCoroutine(SwitchToCard(num));
    }

    /// <summary>
    /// Reuses the ending panel to show one archived card after a blink. Every card except 5 also
    /// receives the "back" trigger.
    /// </summary>
    IEnumerator SwitchToCard(int num)
    {
        fade.SetTrigger("blink");
        yield return new WaitForSeconds(0.25f);
        archive.SetActive(false);
        ending.SetActive(true);
        for (int i = 0; i < ending.transform.childCount; i++)
        {
            ending.transform.GetChild(i).gameObject.SetActive(false);
        }
        GameObject temp = ending.transform.GetChild(num).gameObject;
        temp.SetActive(true);
        if (num != 5)
            temp.GetComponent<Animator>().SetTrigger("back");
    }

    /// <summary>
    /// Looks up the week's fixed stat effect by daycode and passes it to ChangeStats with no E
    /// cost. The tutorial, the farewell week and any unlisted code apply nothing. The local stats
    /// array hides the field of the same name, so stored stats are not changed here.
    /// </summary>
    public void EventEffectToStat()
    {
        int[] stats = new int[4];

        switch (daycode)
        {
            case 10000000:
                stats[0] = 1;
                break;
            case 10100000:
                stats[0] = -1;
                break;
            case 10200000:
                stats[0] = -1;
                break;
            case 10300000:
                stats[0] = -1;
                break;
            case 10400000:
                stats[0] = -2;
                stats[1] = 1;
                stats[2] = 1;
                stats[3] = 1;
                break;
            case 10500000:
                stats[0] = 1;
                break;
            case 10600000:
                stats[0] = 1;
                break;
            case 10700000:
                stats[0] = 1;
                break;
            case 10800000:
                stats[0] = 1;
                break;
            case 11000000:
                stats[1] = 1;
                break;
            case 11100000:
                stats[0] = 1;
                stats[1] = 1;
                break;
            case 11200000:
                stats[0] = -1;
                stats[1] = 1;
                break;
            case 11300000:
                stats[0] = -1;
                stats[1] = 1;
                break;
            case 11400000:
                stats[0] = -2;
                stats[2] = 1;
                stats[3] = 1;
                break;
            case 11500000:
                stats[0] = 1;
                stats[1] = -2;
                break;
            case 11600000:
                stats[0] = 1;
                stats[1] = -2;
                break;
            case 11700000:
                stats[0] = 1;
                stats[1] = -2;
                break;
            case 11800000:
                stats[0] = 1;
                stats[1] = -2;
                break;
            case 12000000:
                stats[0] = 1;
                stats[2] = 1;
                break;
            case 12100000:
                stats[0] = 1;
                stats[2] = 1;
                break;
            case 12200000:
                stats[0] = 1;
                stats[2] = 1;
                break;
            case 12300000:
                stats[0] = 1;
                stats[2] = 1;
                break;
            case 12400000:
                stats[0] = 1;
                stats[1] = 1;
                stats[3] = 1;
                break;
            case 12500000:
                stats[0] = 1;
                stats[2] = -2;
                break;
            case 12600000:
                stats[0] = 1;
                stats[2] = -2;
                break;
            case 12700000:
                stats[0] = 1;
                stats[2] = -2;
                break;
            case 12800000:
                stats[0] = 1;
                stats[2] = -2;
                break;
            case 13000000:
                stats[0] = -1;
                stats[3] = 1;
                break;
            case 13100000:
                stats[0] = 1;
                stats[3] = 1;
                break;
            case 13200000:
                stats[0] = -1;
                stats[3] = 1;
                break;
            case 13300000:
                stats[0] = -1;
                stats[3] = 1;
                break;
            case 13400000:
                stats[0] = -2;
                stats[1] = 1;
                stats[2] = 1;
                break;
            case 13500000:
                stats[0] = 1;
                stats[3] = -2;
                break;
            case 13600000:
                stats[0] = 1;
                stats[3] = -2;
                break;
            case 13700000:
                stats[0] = 1;
                stats[3] = -2;
                break;
            case 13800000:
                stats[0] = 1;
                stats[3] = -2;
                break;
        }

        ChangeStats(stats[0], stats[1], stats[2], stats[3], 0);
    }

    /// <summary>
    /// Shows both covers for 1 s while a selection panel opens. Invoke calls by method name, so
    /// renaming HideCover means updating the string.
    /// </summary>
    void ShowCover()
    {
        covers[0].SetActive(true);
        covers[1].SetActive(true);
        Invoke("HideCover", 1f);
    }

    void HideCover()
    {
        covers[0].SetActive(false);
        covers[1].SetActive(false);
    }

    /// <summary>
    /// Stores, per event line, the furthest run reached in PlayerPrefs under a two-letter key,
    /// skipping the tutorial and farewell codes.
    /// </summary>
    void SaveEventLine()
    {
        if (daycode == 19800000 || daycode == 19900000)
            return;

        int dc = daycode / 100000;
        dc %= 100;
        int eventlineNum = dc / 5;
        string code = null;
        switch (eventlineNum)
        {
            case 0:
                code = "DH";
                break;
            case 1:
                code = "DS";
                break;
            case 2:
                code = "AH";
                break;
            case 3:
                code = "AS";
                break;
            case 4:
                code = "GH";
                break;
            case 5:
                code = "GS";
                break;
            case 6:
                code = "CH";
                break;
            case 7:
                code = "CS";
                break;
        }

        eventlineNum = dc % 5 + 1;
        // GetInt returns 0 for a missing key, so the first run reached on a line is always stored,
        // and later runs are stored only if higher.
        if (eventlineNum > PlayerPrefs.GetInt(code))
        {
            PlayerPrefs.SetInt(code, eventlineNum);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Marks the first N images of each event-line row as occurred, where N is the saved run count
    /// for that line (0 to 5). Each row therefore needs at least five Images among those returned
    /// for it.
    /// </summary>
    void ShowEventLine()
    {
        int[] temp = new int[8];
        temp[0] = PlayerPrefs.GetInt("DH");
        temp[1] = PlayerPrefs.GetInt("DS");
        temp[2] = PlayerPrefs.GetInt("AH");
        temp[3] = PlayerPrefs.GetInt("AS");
        temp[4] = PlayerPrefs.GetInt("GH");
        temp[5] = PlayerPrefs.GetInt("GS");
        temp[6] = PlayerPrefs.GetInt("CH");
        temp[7] = PlayerPrefs.GetInt("CS");

        for (int i = 0; i < temp.Length; i++)
        {
            if (temp[i] > 0)
            {
                Image[] images = eventlines[i].GetComponentsInChildren<Image>();
                for (int j = 0; j < temp[i]; j++)
                {
                    images[j].sprite = eventlines_occur[i];
                }
            }
        }
    }

    public void GoToEventLine()
    {
        ShowEventLine();
        StartCoroutine(SwitchToEventLine());
    }

    IEnumerator SwitchToEventLine()
    {
        fade.SetTrigger("blackOut");
        yield return new WaitForSeconds(2f);
        archive.SetActive(false);
        eventline.SetActive(true);
        fade.SetTrigger("blackIn");
    }

    /// <summary>
    /// Advances the flow from whatever step currentState names. Each case starts the step that
    /// follows it, and the step methods set the next state.
    /// </summary>
    public void GoToNextState()
    {
        switch (currentState)
        {
            // Both prompts wait for the yes/no buttons, which TutorialButton handles.
            case FlowState.InitializeFlowData:
            case FlowState.SkipWeek0:
                tutorial_buttons.SetActive(true);
                break;
            case FlowState.Tutorial_1:
                tutorial.SetActive(false);
                StartCoroutine(BeginCounsel());
                break;
            case FlowState.Monologue:
                EventEffectToStat();
                if (daycode == 19800000)
                {
                    SoundManager.current.StopBGM();
                    Tutorial_2();
                }
                else if (daycode == 10900000 || daycode == 11900000 || daycode == 12900000 || daycode == 13900000)
                    StartCoroutine(Ending_Bad());
                else
                    GetDreamTime();
                break;
            case FlowState.Tutorial_2:
                tutorial.SetActive(false);
                GetDreamTime();
                break;
            case FlowState.Tutorial_C:
                tutorial.SetActive(false);
                Question();
                break;
            case FlowState.GoodBye_E:
                StartCoroutine(GoodBye_E_Finish());
                break;
            case FlowState.GetDreamTime:
                if (daycode != 19900000)
                    SoundManager.current.ChangeBGM(3);
                if (daycode == 11400000 || daycode == 12400000 || daycode == 13400000)
                    StartCoroutine(GoodBye_E_Start());
                else
                    ShowCharacterSelect();
                break;
            // A dialogue with answers waits for a choice. A monologue counts as one handled
            // question, then ends the counsel if no turns are left or returns to selection.
            case FlowState.Question:
                if (!TextlineManager.current.currentDialogue.mono)
                {
                    ShowAnswerSelect();
                }
                else
                {
                    questionNum[(int)currentCharacter] += 1;
                    if (dreamTime <= 0)
                        EndCounsel_E();
                    else
                        EndConversation_N();
                }
                break;
            // Checked in order: turns run out, then the exchange budget, then whether conversation
            // entries remain. The farewell week asks again directly instead of offering the
            // continue buttons, and once nothing remains it goes to the happy ending.
            case FlowState.Response:
                if (dreamTime <= 0)
                    EndCounsel_E();
                else if (E <= 0)
                    EndConversation_F();
                else if (TextlineManager.current.currentEventText.conversation[(int)currentCharacter].Length > questionNum[(int)currentCharacter])
                {
                    if (daycode == 19900000)
                        Question();
                    else
                        ContinueConversation();
                }
                else if (daycode == 19900000)
                    GoodBye_D();
                else
                    EndConversation_N();
                break;
            case FlowState.EndCounsel_E:
            case FlowState.EndCounsel_N:
                StartCoroutine(FinishCounsel());
                break;
            // The character's exit animation gets 2 s before selection reopens.
            case FlowState.EndConversation_F:
            case FlowState.EndConversation_N:
                HideCharacter();
                Invoke("ShowCharacterSelect", 2f);
                break;
            // Waits for ContinueButton or StopButton; the text arrow is turned off while the
            // buttons show.
            case FlowState.ContinueConversation:
                continueConvButtons.SetActive(true);
                TextlineManager.current.ArrowActive(false);
                break;
            case FlowState.GoodBye_D:
                StartCoroutine(Ending_Happy());
                break;
            case FlowState.Tutorial_3:
                tutorial.SetActive(false);
                EndCounsel_N();
                break;
            case FlowState.Tutorial_4:
                tutorial.SetActive(false);
                break;
            // Each result step fades out and moves to the next check after 3.5 s. Invoke calls by
            // name, so these strings must match the method names.
            case FlowState.Result_A:
                fade.SetTrigger("blackOut");
                Invoke("Result_G", 3.5f);
                break;
            case FlowState.Result_G:
                fade.SetTrigger("blackOut");
                Invoke("Result_C", 3.5f);
                break;
            case FlowState.Result_C:
                fade.SetTrigger("blackOut");
                Invoke("StartWeek", 3.5f);
                break;
        }
    }
}
