/*
 * Runs the in-game week loop of a dialogue game as a singleton MonoBehaviour. Each week shows a
 * loading card, plays a monologue, lets the player pick characters and answers, and ends on a
 * result screen that animates stat changes and saves. Awake caches UI children of the ingame
 * object by index, and every later method relies on that cache. One state field and one dialogue
 * code act as the cursor: the button handlers read both, step the code forward while the next text
 * key exists, and switch state when it runs out. Timed steps run as coroutines that block input
 * and fade the screen while the UI is swapped. Dreamtime, talked flags and stat changes are
 * written into the current WeekData as they happen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IngameManager : MonoBehaviour {
    /// <summary>
    /// Cached by the Instance getter on first access; it stays null until something reads Instance.
    /// </summary>
    private static IngameManager instance = null;

    public static IngameManager Instance {
        get {
            // Lazy lookup: it reuses a GameObject named "Manager" and its existing IngameManager
            // if there is one, so a scene-placed manager with its serialized fields is preferred.
            // It only creates the object or the component when they are missing.
            if (instance == null) {
                var obj = GameObject.Find("Manager");
                if (obj == null) {
                    obj = new GameObject("Manager");
                }
                var existing_comp = obj.GetComponent<IngameManager>();
                if (existing_comp != null) {
                    instance = existing_comp;
                }
                else {
                    instance = obj.AddComponent<IngameManager>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Root of every in-game panel. Awake resolves all cached UI from its children, so it must be
    /// assigned in the inspector before Awake runs.
    /// </summary>
    [SerializeField] private GameObject ingame;
    public GameObject Ingame { get => ingame; }
    /// <summary>
    /// Week code 98 marks the tutorial week; the loading card, message flow and result saving all
    /// branch on it.
    /// </summary>
    bool onTutorial {
        get => cur_week.WeekCode == 98;
    }

    /// <summary>
    /// True for week codes whose last digit is 4 (for example 14 or 24) and for week code 99.
    /// </summary>
    bool onEnding {
        get => cur_week.WeekCode % 10 == 4 || cur_week.WeekCode == 99;
    }

    /// <summary>
    /// Reports whether the conversation panel is currently visible in the hierarchy, including its
    /// parents' active state.
    /// </summary>
    public bool onConversation {
        get => conversation.activeInHierarchy;
    }

    #region Images and information
    /// <summary>
    /// Face sprite sets per character, indexed by the face id taken from a dialogue's face code
    /// (code % 100). Element 0 is the default face restored by load_resetUI.
    /// </summary>
    [SerializeField] private Sprite[] face_dorothy;
    [SerializeField] private Sprite[] face_alice;
    [SerializeField] private Sprite[] face_gretel;
    [SerializeField] private Sprite[] face_cindy;
    /// <summary>
    /// Regular backgrounds, three per character slot (idx * 3 + level) for slots 0 to 3, so indices
    /// 0 to 11. Index 12 is used once the level reaches 3 or more.
    /// </summary>
    [SerializeField] private Sprite[] background_image;
    /// <summary>
    /// Backgrounds for the special week codes 9, 19, 29, 39 and 99, indexed 1, 2, 3, 4 and 0 by
    /// load_resetUI.
    /// </summary>
    [SerializeField] private Sprite[] background_ending;
    [SerializeField] private Sprite[] background_tree;
    /// <summary>
    /// Localization keys for the loading card title. Regular weeks use week_code / 5 to pick an
    /// entry, and week codes 98 and 99 use week_code % 10, giving entries 8 and 9.
    /// </summary>
    private readonly string[] loading_text_key = {
        "Sweet Home",
        "Depression and Delusion",
        "My Little Bunny",
        "In The Illusion",
        "Crime and Punishment",
        "Bloody Rhapsody",
        "Prince and Princess",
        "Owner of Shoes",
        "Tutorial",
        "Farewell"
    };
    #endregion

    #region UI_Elements
    /// <summary>
    /// Top-level panels under ingame, resolved in Awake by child index 0 to 4 together with the
    /// expected name.
    /// </summary>
    GameObject conversation;
    GameObject select_character;
    GameObject select_answer;
    GameObject result;
    GameObject loading;
    Image[] background;
    Text[] loading_text;
    /// <summary>
    /// Three answer labels; ans_setSelectAnswer rewrites their keys for each question.
    /// </summary>
    TextLocalizer[] answers;
    /// <summary>
    /// One animator per character in enum order. Each drives a pair of face images cached into
    /// character_face.
    /// </summary>
    Animator[] character_anim;
    /// <summary>
    /// Two images per character: index c*2 holds the current face, c*2+1 holds the previous one
    /// during the change animation.
    /// </summary>
    Image[] character_face;
    Animator dreamtime_anim;
    Text dreamtime_text;
    /// <summary>
    /// One stat-change animator per stat, in the same order as the stat arrays, where index 0 is
    /// the shared stat and 1 to 3 belong to characters.
    /// </summary>
    Animator[] stat_mod_anim;
    Text main_text;
    Image[] gauge;
    Text[] status;
    GameObject continue_select;
    JuicedText autosave;
    /// <summary>
    /// Typewriter animation for main_text. Input handlers check IsPlaying so the first tap
    /// completes the text instead of advancing it.
    /// </summary>
    JuicedText main_text_anim;
    Animator arrow;
    #endregion

    /// <summary>
    /// Per-week data, replaced on every startNewWeek. It holds the week code, dreamtime, talked
    /// flags, merged flags, stat modifiers and the goodbye queue.
    /// </summary>
    WeekData cur_week;
    /// <summary>
    /// Single dialogue cursor shared by every handler. It usually holds the code of the text on
    /// screen, but in ASK_CONTINUE it already holds the next question code so
    /// InteractButton_continue can run it.
    /// </summary>
    int cur_dialogue_code;
    public int CurDialogueCode {
        set => cur_dialogue_code = value;
        get => cur_dialogue_code;
    }
    /// <summary>
    /// Decides how InteractButton_scriptBox treats a tap; each branch sets the next state before
    /// showing new text.
    /// </summary>
    INGAME_STATE cur_state;
    /// <summary>
    /// Character currently on screen; the fade, goodbye and character-select code use it to hide
    /// the right animator before showing another.
    /// </summary>
    INGAME_CHARACTER cur_character = INGAME_CHARACTER.DOROTHY;

    enum INGAME_STATE {
        LOADING, MONOLOGUE, GOODBYE_FINAL,
        SELECT_CHARACTER, QUESTION, SELECT_ANSWER, RESPONSE, ASK_CONTINUE,
        RESULT, GOODBYE_STAT, SYSTEM_MESSAGE, TUTORIAL_MESSAGE
    }

    enum INGAME_CHARACTER {
        DOROTHY, ALICE, GRETEL, CINDY
    }

    #region AWAKE + CACHING
    void Awake() {
        // Panels must be resolved first, because the CacheUI methods and the loops below search
        // inside them.
        conversation = WhoAmILib.getProperDecendent(ingame, 0, "conversation");
        select_character = WhoAmILib.getProperDecendent(ingame, 1, "selectCharacter");
        select_answer = WhoAmILib.getProperDecendent(ingame, 2, "selectAnswer");
        result = WhoAmILib.getProperDecendent(ingame, 3, "result");
        loading = WhoAmILib.getProperDecendent(ingame, 4, "loading");

        CacheUI_Conversation();
        CacheUI_Result();

        // The loading card has three texts under children 1 to 3: the week number, the title and
        // the round label written by load_setLoading.
        loading_text = new Text[3];
        for (int i = 0; i < loading_text.Length; i++)
            loading_text[i] = WhoAmILib.getDecendentComponent<Text>(loading, i + 1);

        answers = new TextLocalizer[3];
        for (int i = 0; i < answers.Length; i++)
            answers[i] = WhoAmILib.getProperDecendentComponent<TextLocalizer>(select_answer, new int[] { i + 1, 1 }, "Text");
    }

    void CacheUI_Conversation() {
        background = new Image[2];
        for (int i = 0; i < background.Length; i++)
            background[i] = WhoAmILib.getDecendentComponent<Image>(conversation, new int[] { 0, i });

        character_anim = new Animator[4];
        for (int i = 0; i < character_anim.Length; i++)
            character_anim[i] = WhoAmILib.getDecendentComponent<Animator>(conversation, new int[] { 1, i });

        // Must run after character_anim is filled because each face is found under its character's
        // animator: i / 2 picks the character and (i % 2) + 1 picks child 1 or 2. For example, i =
        // 5 gives character 2 and child 2.
        character_face = new Image[8];
        for (int i = 0; i < character_face.Length; i++) {
            character_face[i] = WhoAmILib.getDecendentComponent<Image>(character_anim[i / 2].gameObject, (i % 2) + 1);
        }

        dreamtime_anim = WhoAmILib.getProperDecendentComponent<Animator>(conversation, 4, "dreamTime");
        // The dreamtime number text is child 0 of the dreamtime animator, so the animator has to
        // be cached first.
        dreamtime_text = WhoAmILib.getDecendentComponent<Text>(dreamtime_anim.gameObject, 0);
        stat_mod_anim = new Animator[4];
        for (int i = 0; i < stat_mod_anim.Length; i++)
            stat_mod_anim[i] = WhoAmILib.getDecendentComponent<Animator>(conversation, new int[] { 6, i });
        main_text = WhoAmILib.getProperDecendentComponent<Text>(conversation, new int[] { 2, 0 }, "Text");
        // The arrow and the typewriter component both hang off main_text, so main_text is resolved
        // first.
        main_text_anim = main_text.GetComponent<JuicedText>();
        arrow = WhoAmILib.getDecendentComponent<Animator>(main_text.gameObject, 0);
    }

    void CacheUI_Result() {
        gauge = new Image[4];
        // Result rows are children 2 to 5 of the result panel, one per stat. Each row holds its
        // gauge fill under child 0 and its status label under child 4.
        for (int i = 0; i < gauge.Length; i++)
            gauge[i] = WhoAmILib.getProperDecendentComponent<Image>(result, new int[] { 2 + i, 0 }, "gauge_content");
        status = new Text[4];
        for (int i = 0; i < status.Length; i++)
            status[i] = WhoAmILib.getProperDecendentComponent<Text>(result, new int[] { 2 + i, 4 }, "status");
        // The autosave label is hidden while the result screen opens and played once the stat
        // animation and input blocks finish.
        autosave = WhoAmILib.getProperDecendentComponent<JuicedText>(result, 6, "autosave");
    }
    #endregion

    #region Conversation Util
    /// <summary>
    /// In ending mode it picks background_ending[idx] and hides the tree layer. Otherwise it picks
    /// a level-dependent background for slot idx and overlays a tree sprite chosen by the level of
    /// stat 0.
    /// </summary>
    void conv_setBackground(int idx, bool isEnding = false) {
        if (isEnding) {
            background[0].sprite = background_ending[idx];
            background[1].gameObject.SetActive(false);
        }
        else {
            int[] statLevel = ConstData.getStatLevel(DataManager.Instance.Flow.stats);
            bool[] merged = DataManager.Instance.Flow.merged;
            // Slot 0 uses the count of merged characters (indices 1 and up) as its level, while
            // slots 1 to 3 use their own stat level.
            int mergeC = 0;
            for (int i = 1; i < merged.Length; i++)
                if (merged[i])
                    mergeC++;
            int s = idx == 0 ? mergeC : statLevel[idx];

            // Levels 0 to 2 map to idx * 3 + level; for example, slot 2 at level 1 uses
            // background_image[7]. Any level of 3 or more falls back to index 12.
            if (s < 3)
                background[0].sprite = background_image[idx * 3 + s];
            else
                background[0].sprite = background_image[12];
            background[1].gameObject.SetActive(true);
            background[1].sprite = background_tree[statLevel[0]];
        }
    }

    /// <summary>
    /// Only the last two digits of the face code pick the sprite; for example, 203 gives face 3.
    /// </summary>
    void conv_changeFace(int cidx, int toFaceCode) {
        int faceId = toFaceCode % 100;
        Sprite[] apply_template = cidx == 0 ? face_dorothy
            : cidx == 1 ? face_alice
            : cidx == 2 ? face_gretel : face_cindy;

        // No swap and no animation when the requested face is already shown, so repeating the same
        // face code does not replay the change animation.
        if (character_face[cidx * 2].sprite == apply_template[faceId])
            return;

        // The old face is moved to the back image before the front is replaced, so the "change"
        // animation can blend from the previous face to the new one.
        character_face[cidx * 2 + 1].sprite = character_face[cidx * 2].sprite;
        character_face[cidx * 2].sprite = apply_template[faceId];
        character_anim[cidx].SetTrigger("change");
    }

    /// <summary>
    /// Sets cur_character before any index lookup, then shows only the target character's animator
    /// with its "in" trigger and deactivates the other three. Input is blocked for the 1.5 seconds
    /// the entrance takes.
    /// </summary>
    void conv_fadeInCharacter(INGAME_CHARACTER new_ch) {
        cur_character = new_ch;
        int toIndex = fromCharacter(cur_character);

        InputBlockManager.Instance.Block(1.5f);
        for (int i = 0; i < character_anim.Length; i++) {
            if (i == toIndex) {
                character_anim[i].gameObject.SetActive(true);
                character_anim[i].SetTrigger("in");
            }
            else {
                character_anim[i].gameObject.SetActive(false);
            }
        }
    }

    void conv_fadeOutCharacter() {
        StartCoroutine(conv_fadeOutCharacter_IE());
    }

    /// <summary>
    /// The index is read at start, so a later change to cur_character does not redirect which
    /// animator gets deactivated after the 1.5 second "out" animation.
    /// </summary>
    IEnumerator conv_fadeOutCharacter_IE() {
        int index = fromCharacter(cur_character);
        InputBlockManager.Instance.Block(1.5f);
        character_anim[index].SetTrigger("out");
        yield return new WaitForSeconds(1.5f);
        character_anim[index].gameObject.SetActive(false);
    }

    void conv_setDreamtime(int value) {
        dreamtime_text.text = value.ToString();
    }

    void conv_runDreamtimeAnim(bool increase) {
        if (increase)
            dreamtime_anim.SetTrigger("increase");
        else
            dreamtime_anim.SetTrigger("decrease");
    }

    /// <summary>
    /// Codes whose WhoAmILib type is 1 are read as week modifiers and any other type as
    /// conversation modifiers. A null result means the code has no stat change, so nothing plays.
    /// </summary>
    void conv_showStatModAnim(int code) {
        int type = WhoAmILib.getType(code);

        int[] stat_mod = null;
        if (type == 1) {
            stat_mod = StatModManager.Instance.getStatMod_Week(code);
        }
        else {
            stat_mod = StatModManager.Instance.getStatMod_Conversation(code);
        }

        if (stat_mod == null) {
            return;
        }
        
        for (int i = 0; i < stat_mod_anim.Length; i++) {
            // Stat 0 always animates. Character stats animate only while that character's merged
            // flag in the current week is false.
            if (!cur_week.Merged[i] || i == 0) {
                conv_showStatModAnim(i, stat_mod[i]);
            }
        }

    }
    /// <summary>
    /// A zero change plays nothing; a positive one triggers "up" and a negative one "down" on that
    /// stat's animator.
    /// </summary>
    void conv_showStatModAnim(int index, int value) {
        if (value == 0)
            return;
        string stat_anim_trigger = value > 0 ? "up" : "down";
        stat_mod_anim[index].SetTrigger(stat_anim_trigger);
    }

    void conv_setWeekCount(int week) {
        WhoAmILib.getProperDecendentComponent<Text>(conversation, new int[] { 3, 0 }, "week_text").text = "WEEK " + week.ToString();
    }
    
    /// <summary>
    /// Texts that start with "$" carry a face change: "$203$Hello" splits into "", "203" and
    /// "Hello", so the face code comes from element 1 and the shown line from element 2. The
    /// character whose face changes is taken from conv_code itself.
    /// </summary>
    public void conv_runMainText(int conv_code, bool ifAskContinue = false) {
        string text = LanguageManager2.Instance.getText(conv_code);
        if (text.StartsWith("$")) {
            var text_arr = text.Split('$');
            conv_changeFace(WhoAmILib.getCIdx(conv_code), Int32.Parse(text_arr[1]));
            main_text.text = text_arr[2];
        }
        else {
            main_text.text = text;
        }
        // The font is reapplied on every line so a language switch takes effect on the next text
        // shown.
        main_text.font = LanguageManager2.Instance.getFont(DataManager.Instance.Language);
        // With text animation off the text is completed immediately, so the coroutine below stops
        // waiting on the next frame.
        if (OptionManager2.Instance.EnableTextAnimation) main_text_anim.Play(true); else main_text_anim.Complete();
        // The arrow is hidden until the text finishes; conv_enableScriptBoxComponent shows either
        // it or the continue choice.
        arrow.gameObject.SetActive(false);
        StartCoroutine(conv_enableScriptBoxComponent(ifAskContinue));
    }

    /// <summary>
    /// Polls every frame until the typewriter ends. It then shows the yes/no continue choice when
    /// asked and the advance arrow otherwise, never both.
    /// </summary>
    IEnumerator conv_enableScriptBoxComponent(bool ifAskContinue) {
        while (main_text_anim.IsPlaying) {
            yield return null;
        }
        WhoAmILib.getProperDecendent(conversation, new int[] { 2, 1 }, "continueSelect").SetActive(ifAskContinue);
        arrow.gameObject.SetActive(!ifAskContinue);
        if (ifAskContinue) {
            // A one-second block keeps a tap from landing on the continue buttons the moment they
            // appear.
            InputBlockManager.Instance.Block(1);
        }
    }
    #endregion

    #region SAVE
    public void saveWeekCode() {
        DataManager.Instance.CurWeekCode = cur_week.WeekCode;
    }
    #endregion

    #region START WEEK

    /// <summary>
    /// Each call builds a fresh WeekData, so dreamtime, talked flags and stat modifiers from the
    /// previous week are discarded. The dialogue cursor starts on the week's first monologue line
    /// before the loading card appears.
    /// </summary>
    public void startNewWeek(bool ifTutorial = false) {
        if (!ingame.activeSelf)
            ingame.SetActive(true);
        cur_week = new WeekData();
        cur_week.DecideWeekCode(ifTutorial);
        cur_dialogue_code = WhoAmILib.toMonologue(cur_week.WeekCode);
        load_Show(cur_week.WeekNum, cur_week.WeekCode);
    }

    #region SHOW LOADING
    void load_Show(int week_num, int week_code) {
        OptionManager2.Instance.StopBGM(0.5f);
        StartCoroutine(load_showAnimation(week_num, week_code));
    }

    /// <summary>
    /// Timeline: 1.5 seconds of black-out, then the main menu is hidden and the loading card shown,
    /// then 2.5 seconds of black-in with the card visible. Only after that does it branch into the
    /// tutorial, the saved result screen or the normal monologue.
    /// </summary>
    IEnumerator load_showAnimation(int week_num, int week_code) {
        InputBlockManager.Instance.Block(4);
        FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_OUT);
        yield return new WaitForSeconds(1.5f);
        if (MainManager.Instance.Main.activeSelf) {
            MainManager.Instance.Main.SetActive(false);
        }

        loading.SetActive(true);
        load_setLoading(week_num, week_code);

        OptionManager2.Instance.playEffect(1);
        FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_IN);
        yield return new WaitForSeconds(2.5f);

        // The tutorial leaves the fade disabled and continues in a tutorial message box rather
        // than the conversation panel. The monologue code is reset here so tutorial_toMonologue
        // can later step forward from it.
        if (onTutorial) {
            InputBlockManager.Instance.Block(1.5f);
            FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_OUT);
            yield return new WaitForSeconds(1.5f);
            FadeController.Instance.setActiveFade(false);
            cur_dialogue_code = WhoAmILib.toMonologue(cur_week.WeekCode);
            cur_state = INGAME_STATE.TUTORIAL_MESSAGE;
            MessageController.Instance.EnableMessage(MESSAGE_TYPE.TUTORIAL, true, cur_dialogue_code);
            load_resetUI();
        }
        else {
            InputBlockManager.Instance.Block(3);
            // When the save was made on the result screen, it goes straight back to results
            // without the monologue. toResult(true) also hides the loading card and every other
            // panel.
            if (DataManager.Instance.LoadType == LOAD_TYPE.LOAD_AT_RESULT) {
                toResult(true);
            }
            else {
                FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_OUT);
                yield return new WaitForSeconds(1.5f);
                load_resetUI();
                // The continue choice and arrow are hidden explicitly because they keep their
                // previous active state on the reused conversation panel.
                conversation.SetActive(true);
                WhoAmILib.getProperDecendent(conversation, new int[] { 2, 1 }, "continueSelect").SetActive(false);
                arrow.gameObject.SetActive(false);
                FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_IN);
                yield return new WaitForSeconds(1.5f);
                // Started as a separate coroutine, so this loader ends while the monologue intro
                // runs on.
                StartCoroutine(load_startMonologue());
            }
        }
        yield break;
    }

    /// <summary>
    /// Hides every panel and character and restores each character's default face. It then sets the
    /// background, dreamtime counter and week label for the new week.
    /// </summary>
    void load_resetUI() {
        for (int i = 0; i < ingame.transform.childCount; i++) {
            WhoAmILib.getDecendent(ingame, i).SetActive(false);
        }
        for (int i = 0; i < character_anim.Length; i++) {
            character_anim[i].gameObject.SetActive(false);
        }
        character_face[0].sprite = face_dorothy[0];
        character_face[2].sprite = face_alice[0];
        character_face[4].sprite = face_gretel[0];
        character_face[6].sprite = face_cindy[0];
        switch (cur_week.WeekCode) {
            case 9:
            case 19:
            case 29:
            case 39:
            case 99:
                // Maps the special week codes to ending backgrounds: 9, 19, 29 and 39 give 1, 2, 3
                // and 4, while 99 wraps to (99 + 1) % 100 / 10 = 0.
                int idx = (cur_week.WeekCode + 1) % 100 / 10;
                conv_setBackground(idx, true);
                break;
            default:
                conv_setBackground(0, false);
                break;
        }
        conv_setDreamtime(cur_week.dreamtime);
        conv_setWeekCount(cur_week.WeekNum);
    }

    /// <summary>
    /// The special week codes play track 4 plus the same index used for their background, for
    /// example 19 plays 6 and 99 plays 4. Every other week plays track 2. The monologue starts only
    /// after the 1.5 second entrance of the first character.
    /// </summary>
    IEnumerator load_startMonologue() {
        int bgm_index = 4;
        switch (cur_week.WeekCode) {
            case 9:
            case 19:
            case 29:
            case 39:
            case 99:
                bgm_index += (cur_week.WeekCode + 1) % 100 / 10;
                OptionManager2.Instance.PlayBGM(bgm_index, 0.5f);
                break;
            default:
                OptionManager2.Instance.PlayBGM(2, 0.5f);
                break;
        }
        conv_fadeInCharacter(INGAME_CHARACTER.DOROTHY);
        yield return new WaitForSeconds(1.5f);
        cur_state = INGAME_STATE.MONOLOGUE;
        conv_runMainText(cur_dialogue_code);
    }

    /// <summary>
    /// Regular week codes split into a title and a round: week_code / 5 picks the title and
    /// week_code % 5 the round label. For example, 12 gives title entry 2 and "3rd", and 14 gives
    /// "Final".
    /// </summary>
    void load_setLoading(int week_num, int week_code) {
        loading_text[0].text = "WEEK " + week_num;
        loading_text[1].font = LanguageManager2.Instance.getFont(DataManager.Instance.Language);
        loading_text[2].font = LanguageManager2.Instance.getFont(DataManager.Instance.Language);
        switch (week_code) {
            case 98:
            case 99:
                // Codes 98 and 99 select title entries 8 and 9 and leave the round label empty.
                loading_text[1].text = LanguageManager2.Instance.getText(loading_text_key[week_code % 10]);
                loading_text[2].text = string.Empty;
                break;
            default:
                loading_text[1].text = LanguageManager2.Instance.getText(loading_text_key[week_code / 5]);
                switch (week_code % 5) {
                    case 0:
                        loading_text[2].text = "1st";
                        break;
                    case 1:
                        loading_text[2].text = "2nd";
                        break;
                    case 2:
                        loading_text[2].text = "3rd";
                        break;
                    case 3:
                        loading_text[2].text = "4th";
                        break;
                    case 4:
                        loading_text[2].text = "Final";
                        break;
                }
                break;
        }
    }
    #endregion
    #endregion

    #region SELECT CHARACTER
    /// <summary>
    /// Clears the dialogue area and shows the character picker. Input is blocked for a second so
    /// the tap that opened it cannot also pick a button.
    /// </summary>
    void char_Show() {
        arrow.gameObject.SetActive(false);
        main_text.text = string.Empty;
        select_character.SetActive(true);
        char_setSelectCharacter();
        InputBlockManager.Instance.Block(1);
    }

    /// <summary>
    /// A character's button stays visible only while that character has not been talked to this
    /// week. The button at index 4 appears once at least one character has been talked to, except
    /// in week codes 98 and 99, where it stays hidden.
    /// </summary>
    void char_setSelectCharacter() {
        bool[] alreadyTalked = cur_week.AlreadyTalked;
        bool endFlag = false;
        for (int i = 0; i < alreadyTalked.Length; i++) {
            endFlag |= alreadyTalked[i];
            WhoAmILib.getDecendent(select_character, new int[] { 1, i }).SetActive(!alreadyTalked[i]);
        }
        if (cur_week.WeekCode == 99 || cur_week.WeekCode == 98) {
            WhoAmILib.getDecendent(select_character, new int[] { 1, 4 }).SetActive(false);
        }
        else {
            WhoAmILib.getDecendent(select_character, new int[] { 1, 4 }).SetActive(endFlag);
        }
    }
    
    void char_FadeOutAndShow(bool ifGoodbyeFinal = false) {
        StartCoroutine(char_FadeOutAndShow_IE(ifGoodbyeFinal));
    }

    /// <summary>
    /// The goodbye-final path swaps characters under a white fade and changes the music before the
    /// picker opens. The other path uses the normal 1.5 second character fade-out.
    /// </summary>
    IEnumerator char_FadeOutAndShow_IE(bool ifGoodbyeFinal) {
        InputBlockManager.Instance.Block(1.6f);
        if (ifGoodbyeFinal) {
            // The three-second block replaces the 1.6 second one above, covering both 1.5 second
            // waits of the white transition.
            InputBlockManager.Instance.Block(3);
            FadeController.Instance.ApplyBasicFade(FADE_TYPE.WHITE_OUT);
            yield return new WaitForSeconds(1.5f);
            main_text.text = string.Empty;
            character_anim[fromCharacter(cur_character)].gameObject.SetActive(false);
            FadeController.Instance.ApplyBasicFade(FADE_TYPE.WHITE_IN);
            OptionManager2.Instance.changeBGM(3, 1.0f);
            yield return new WaitForSeconds(1.5f);
        } else {
            conv_fadeOutCharacter();
            yield return new WaitForSeconds(1.5f);
        }
        char_Show();
    }
    #endregion

    #region SELECT ANSWER

    void ans_Show(int question_code) {
        arrow.gameObject.SetActive(false);
        main_text.text = string.Empty;
        select_answer.SetActive(true);
        ans_setSelectAnswer(question_code);
        InputBlockManager.Instance.Block(1);
    }

    /// <summary>
    /// The question code is broken into week, character and question index, and each of the three
    /// labels gets the matching answer key for its position i.
    /// </summary>
    void ans_setSelectAnswer(int question_code) {
        int week = WhoAmILib.getWeek(question_code);
        int cidx = WhoAmILib.getCIdx(question_code);
        int qidx = WhoAmILib.getQIdx(question_code);
        for (int i = 0; i < answers.Length; i++) {
            // The key is stored as the string form of the numeric answer code, and updateSingle
            // reloads that label's localized text.
            answers[i].Key = WhoAmILib.toAnswer(week, cidx, qidx, i).ToString();
            answers[i].updateSingle();
        }
    }

    #endregion

    #region RESULT ANIM
    /// <summary>
    /// fromMain is true when results open from loading or the tutorial with every panel hidden
    /// first, and false when they follow a conversation, which also runs the stat animation.
    /// </summary>
    public void toResult(bool fromMain) {
        StartCoroutine(toResult_IE(fromMain));
    }

    IEnumerator toResult_IE(bool fromMain) {
        InputBlockManager.Instance.Block(3);
        FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_OUT);
        OptionManager2.Instance.StopBGM(1);
        yield return new WaitForSeconds(1.5f);
        if (fromMain) {
            MainManager.Instance.Main.SetActive(false);
            loading.SetActive(false);
            for (int i = 0; i < ingame.transform.childCount; i++) {
                WhoAmILib.getDecendent(ingame, i).SetActive(false);
            }
            result.SetActive(true);
        }
        else {
            conversation.SetActive(false);
            result.SetActive(true);
        }

        #region RESULT UI SETTING

        // Rows for merged characters are hidden. Row 2 + i belongs to stat i, and stat 0's row is
        // always left as it was.
        for (int i = 1; i < cur_week.Merged.Length; i++) {
            WhoAmILib.getDecendent(result, 2 + i).SetActive(!cur_week.Merged[i]);
        }
        // The stored stats are copied, so the gauges show the values before this week's changes
        // and result_Animation can compare old against new.
        int[] stats_copy = new int[4];
        for (int i = 0; i < stats_copy.Length; i++)
            stats_copy[i] = DataManager.Instance.Flow.stats[i];
        result_setStatFill(stats_copy);
        int[] stat_levels = ConstData.getStatLevel(stats_copy);
        for (int i = 0; i < status.Length; i++)
            result_setStatus(i, stat_levels[i]);
        #endregion

        autosave.gameObject.SetActive(false);
        FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_IN);
        yield return new WaitForSeconds(1.5f);

        if (!fromMain) {
            // Only runs after the screen has faded back in, so the gauge movement is visible.
            StartCoroutine(result_Animation(stats_copy, cur_week.StatsMod));
        }
    }

    /// <summary>
    /// Stat 0 reads its status text from keys starting at 60000080 and the character stats from
    /// keys starting at 60000084, offset by level. For example, level 2 gives 60000082 for stat 0
    /// and 60000086 for the others.
    /// </summary>
    void result_setStatus(int cidx, int stat_level) {
        int key = cidx == 0
            ? 60000080 + stat_level
            : 60000084 + stat_level;
        status[cidx].text = LanguageManager2.Instance.getText(key);
        status[cidx].font = LanguageManager2.Instance.getFont(DataManager.Instance.Language);

    }

    /// <summary>
    /// Draws the gauges at a fixed value by passing the same array as start and end.
    /// </summary>
    void result_setStatFill(int[] stats) {
        result_setStatFill(stats, stats, 0f);
    }

    void result_setStatFill(int[] fr, int[] to, float ratio) {
        for (int i = 0; i < gauge.Length; i++)
            gauge[i].fillAmount = WhoAmILib.getResultFill(fr[i], to[i], ConstData.STATS_MAX[i], ratio);
    }

    /// <summary>
    /// Computes each stat plus its weekly change, clamped to 0 to max, then animates the gauges
    /// over two seconds from the old to the new values. If no stat actually changes, the animation
    /// and status swaps are skipped.
    /// </summary>
    IEnumerator result_Animation(int[] stats, int[] stats_mod) {
        float start_time = Time.time;
        float anim_time = 2;
        float end_time = Time.time + anim_time;
        bool run_stat_animation = false;
        int[] new_stats = new int[4];
        for (int i = 0; i < gauge.Length; i++) {
            int max = ConstData.STATS_MAX[i];
            // During a character's week with last digit 3, that character's cap is one below
            // STATS_MAX. For example, week code 23 caps stat 2 at STATS_MAX[2] - 1. Stat 0 is
            // never lowered this way.
            if (cur_week.WeekCode / 10 == i && cur_week.WeekCode % 10 == 3 && i != 0) {
                max--;
            }
            new_stats[i] = Mathf.Clamp(stats[i] + stats_mod[i], 0, max);
            if (new_stats[i] != stats[i]) {
                run_stat_animation = true;
            }
        }

        if (run_stat_animation) {
            InputBlockManager.Instance.Block(2);
            while (Time.time < end_time) {
                // The ratio stays below 1 inside the loop, so result_setStatFill is called once
                // more with new_stats to land exactly on the final values.
                float ratio = (Time.time - start_time) / anim_time;
                result_setStatFill(stats, new_stats, ratio);
                yield return null;
            }
            result_setStatFill(new_stats);

            int[] stat_level_before = ConstData.getStatLevel(stats);
            int[] stat_level_after = ConstData.getStatLevel(new_stats);
            // Status labels whose level changed are swapped one after another, 0.2 seconds apart.
            // Each swap runs as its own coroutine that blocks input for two seconds.
            for (int i = 0; i < stat_level_before.Length; i++) {
                if (stat_level_before[i] != stat_level_after[i]) {
                    StartCoroutine(result_StatChange(i, stat_level_after[i]));
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }

        // Waits for every input block, including the status swaps, to expire before the autosave
        // label plays and the week is saved.
        while (InputBlockManager.Instance.isBlocking) {
            yield return null;
        }
        autosave.gameObject.SetActive(true);
        autosave.Play(true);

        cur_week.SaveAtResult(onTutorial);
    }

    /// <summary>
    /// Fades the status label, swaps in the new level's text after one second, then fades it back
    /// with the opposite fade arguments.
    /// </summary>
    IEnumerator result_StatChange(int cidx, int level_to) {
        InputBlockManager.Instance.Block(2);
        FadeController.Instance.ApplyFade(status[cidx].gameObject, 1, 1, 0);
        yield return new WaitForSeconds(1);
        result_setStatus(cidx, level_to);
        FadeController.Instance.ApplyFade(status[cidx].gameObject, 1, 0, 1);
    }
    #endregion

    #region BUTTON INTERACTION

    /// <summary>
    /// Central advance handler for taps on the dialogue box. A tap during the typewriter only
    /// completes the text. Otherwise the current state decides whether to show the next line
    /// (cur_dialogue_code + 1, if that key exists) or move to the next phase.
    /// </summary>
    public void InteractButton_scriptBox() {
        InputBlockManager.Instance.Block(0.1f);
        if (main_text_anim.IsPlaying) {
            main_text_anim.Complete();
            return;
        }
        int currentWeek = cur_week.WeekCode;
        int cidx = WhoAmILib.getCIdx(cur_dialogue_code);
        int qidx = WhoAmILib.getQIdx(cur_dialogue_code);
        switch (cur_state) {
            case INGAME_STATE.MONOLOGUE:
                // Monologue lines run in sequence until the next key is missing. Code 19800024 is
                // an early stop that grants five dreamtime and jumps to system message 60000072.
                if (LanguageManager2.Instance.keyExists(cur_dialogue_code + 1)) {
                	if (cur_dialogue_code == 19800024) {
                		cur_state = INGAME_STATE.SYSTEM_MESSAGE;
                		cur_dialogue_code = 60000072;
	                	cur_week.dreamtime += 5;
		                conv_setDreamtime(cur_week.dreamtime);
		                conv_runDreamtimeAnim(true);
		                conv_runMainText(cur_dialogue_code);
                	} else {
	                    cur_dialogue_code++;
	                    conv_runMainText(cur_dialogue_code);
	                }
                    return;
                }
                else {
                    // At the end of the monologue, week codes 9, 19, 29 and 39 show ending card 1,
                    // 2, 3 and 4 (week / 10 + 1) and then hide the in-game UI after 1.5 seconds.
                    if (currentWeek == 9 || currentWeek == 19 || currentWeek == 29 || currentWeek == 39) {
                        EndingCardController.Instance.showEnding(currentWeek / 10 + 1, true);
                        StartCoroutine(setActiveFalse_Ending());
                        return;
                    }
                    cur_state = INGAME_STATE.SYSTEM_MESSAGE;
                    cur_dialogue_code = 60000072;
                    // Every other week gains dreamtime from ConstData for this week and current
                    // dreamtime, and gets the monologue's stat change applied and animated before
                    // message 60000072.
                    int dreamtime_diff = ConstData.getDreamtimeDiff(currentWeek, cur_week.dreamtime);
                    cur_week.dreamtime += dreamtime_diff;
                    conv_setDreamtime(cur_week.dreamtime);
                    conv_runDreamtimeAnim(true);
                    cur_week.addStatMod(WhoAmILib.toMonologue(currentWeek));
                    conv_showStatModAnim(WhoAmILib.toMonologue(currentWeek));
                    conv_runMainText(cur_dialogue_code);
                }
                break;
            case INGAME_STATE.QUESTION:
                if (LanguageManager2.Instance.keyExists(cur_dialogue_code + 1)) {
                    cur_dialogue_code++;
                    conv_runMainText(cur_dialogue_code);
                    return;
                }
                else if (LanguageManager2.Instance.keyExists(WhoAmILib.toAnswer(currentWeek, cidx, qidx, 0))) {
                    cur_state = INGAME_STATE.SELECT_ANSWER;
                    ans_Show(cur_dialogue_code);
                }
                else {
                    if (currentWeek == 99) {
                        EndingCardController.Instance.showEnding(0, true);
                        StartCoroutine(setActiveFalse_Ending());
                        return;
                    }
                    // Closing message priority: 60000040 when dreamtime is zero, else 60000050
                    // once everyone has been talked to, else the per-character message 60000000 +
                    // cidx. Week code 99 instead ends with ending card 0.
                    if (cur_week.dreamtime == 0) {
                        cur_dialogue_code = 60000040;
                    }
                    else if (cur_week.AllAlreadyTalked) {
                        cur_dialogue_code = 60000050;
                    }
                    else {
                        cur_dialogue_code = 60000000 + cidx;
                    }
                    cur_state = INGAME_STATE.SYSTEM_MESSAGE;
                    conv_runMainText(cur_dialogue_code);
                }
                break;
            case INGAME_STATE.RESPONSE:
                if (LanguageManager2.Instance.keyExists(cur_dialogue_code + 1)) {
                    cur_dialogue_code++;
                    conv_runMainText(cur_dialogue_code);
                }
                else {
                    // Over-emotion wins over every other outcome. It shows 60000020 + cidx, costs
                    // that character two points of stat and clears the emotion counters.
                    if (cur_week.overEmotion(cidx)) {
                        cur_dialogue_code = 60000020 + cidx;
                        cur_week.addStatMod(cidx, -2);
                        conv_showStatModAnim(cidx, -2);
                        cur_week.resetStatEmotion();
                    }
                    else if (cur_week.dreamtime == 0) {
                        cur_dialogue_code = 60000040;
                    }
                    else {
                        // When a follow-up question exists, week code 99 goes straight into it and
                        // spends one dreamtime. Other weeks first ask whether to continue, parking
                        // the next question code in cur_dialogue_code for InteractButton_continue.
                        if (LanguageManager2.Instance.keyExists(WhoAmILib.toQuestion(currentWeek, cidx, qidx + 1))) {
                            if (currentWeek == 99) {
                                cur_dialogue_code = WhoAmILib.toQuestion(currentWeek, cidx, qidx + 1);
                                cur_state = INGAME_STATE.QUESTION;
                                conv_runMainText(cur_dialogue_code);
                                cur_week.dreamtime--;
                                conv_setDreamtime(cur_week.dreamtime);
                                conv_runDreamtimeAnim(false);
                                conv_runMainText(cur_dialogue_code);
                                return;
                            }
                            else {
                                cur_state = INGAME_STATE.ASK_CONTINUE;
                                cur_dialogue_code = WhoAmILib.toQuestion(currentWeek, cidx, qidx + 1);
                                // The continue prompt text is 60000060 + cidx, while
                                // cur_dialogue_code keeps the parked question code.
                                conv_runMainText(60000060 + cidx, true);
                                return;
                            }
                        }
                        else {
                            cur_dialogue_code = 60000000 + cidx;
                        }
                    }
                    // Remaining outcomes are shown as system messages and resolved by the
                    // SYSTEM_MESSAGE branch on the next tap.
                    cur_state = INGAME_STATE.SYSTEM_MESSAGE;
                    conv_runMainText(cur_dialogue_code);
                }
                break;
            case INGAME_STATE.SYSTEM_MESSAGE:
                switch (cur_dialogue_code) {
                    case 60000000:
                    case 60000001:
                    case 60000002:
                    case 60000003:
                    case 60000010:
                    case 60000011:
                    case 60000012:
                    case 60000013:
                    case 60000021:
                    case 60000022:
                    case 60000023:
                        // After a per-character message, zero dreamtime leads to 60000040 while
                        // staying in this state, so the next tap opens results. Otherwise, once
                        // everyone has been talked to, the tutorial hands off to its message box
                        // and other weeks show 60000050. If neither holds, the picker opens again.
                        if (cur_week.dreamtime == 0) {
                            cur_dialogue_code = 60000040;
                            conv_runMainText(cur_dialogue_code);
                        }
                        else if (cur_week.AllAlreadyTalked) {
                            if (onTutorial) {
                                cur_state = INGAME_STATE.TUTORIAL_MESSAGE;
                                cur_dialogue_code = 59800000;
                                MessageController.Instance.EnableMessage(MESSAGE_TYPE.TUTORIAL, false, cur_dialogue_code);
                            }
                            else {
                                cur_dialogue_code = 60000050;
                                conv_runMainText(cur_dialogue_code);
                            }
                        }
                        else {
                            cur_state = INGAME_STATE.SELECT_CHARACTER;
                            char_FadeOutAndShow();
                        }
                        break;
                    case 60000040:
                    case 60000050:
                        // Both closing messages end the conversation and open the result screen
                        // with the stat animation.
                        cur_state = INGAME_STATE.RESULT;
                        toResult(false);
                        break;
                    case 60000072:
                        // After the monologue's dreamtime message, week codes 14, 24 and 34 run a
                        // farewell with that week's character. The code set here is replaced by
                        // runGoodbyeFinal once its transition ends.
                        if (currentWeek == 14 || currentWeek == 24 || currentWeek == 34) {
                            cur_dialogue_code = 19701000 + (currentWeek / 10) * 10000;
                            cur_state = INGAME_STATE.GOODBYE_FINAL;
                            StartCoroutine(runGoodbyeFinal());
                        }
                        else if (onTutorial) {
                            cur_state = INGAME_STATE.TUTORIAL_MESSAGE;
                            cur_dialogue_code = 19800025;
                            MessageController.Instance.EnableMessage(MESSAGE_TYPE.TUTORIAL, false, cur_dialogue_code);
                        }
                        else {
                            cur_state = INGAME_STATE.SELECT_CHARACTER;
                            char_Show();
                            if (cur_week.WeekCode != 99) {
                                OptionManager2.Instance.changeBGM(3);
                            }
                        }
                        break;
                }
                break;
            // Goodbye-final lines play in sequence, then the screen white-fades back into the
            // character picker.
            case INGAME_STATE.GOODBYE_FINAL:
                if (LanguageManager2.Instance.keyExists(cur_dialogue_code + 1)) {
                    cur_dialogue_code++;
                    conv_runMainText(cur_dialogue_code);
                }
                else {
                    char_FadeOutAndShow(true);
                }
                break;
            // Goodbye-stat lines play in sequence. When they end, the next queued character's
            // goodbye runs, or a new week starts once the queue is empty.
            case INGAME_STATE.GOODBYE_STAT:
                if (LanguageManager2.Instance.keyExists(cur_dialogue_code + 1)) {
                    cur_dialogue_code++;
                    conv_runMainText(cur_dialogue_code);
                }
                else {
                    if (cur_week.GoodbyeStatList.Count > 0) {
                        StartCoroutine(runGoodbyeStat());
                    }
                    else {
                        startNewWeek();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The character comes from the tens digit of the week code; for example, 24 gives index 2. A
    /// short blink hides the swap of background and character, and the farewell text starts after
    /// the 1.5 second entrance.
    /// </summary>
    IEnumerator runGoodbyeFinal() {
        int cidx = cur_week.WeekCode / 10;
        InputBlockManager.Instance.Block(2);
        FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLINK);
        yield return new WaitForSeconds(0.25f);

        conv_setBackground(cidx);
        character_anim[fromCharacter(cur_character)].gameObject.SetActive(false);
        cur_character = toCharacter(cidx);
        conv_fadeInCharacter(cur_character);
        main_text.text = string.Empty;
        yield return new WaitForSeconds(1.5f);

        cur_dialogue_code = WhoAmILib.toGoodbye_Final(cidx);
        cur_state = INGAME_STATE.GOODBYE_FINAL;
        conv_runMainText(cur_dialogue_code);
    }

    /// <summary>
    /// Waits out the ending card's opening moment before deactivating the in-game root and each of
    /// its panels.
    /// </summary>
    IEnumerator setActiveFalse_Ending() {
        yield return new WaitForSeconds(1.5f);
        ingame.SetActive(false);
        for (int i = 0; i < ingame.transform.childCount; i++) {
            WhoAmILib.getDecendent(ingame, i).SetActive(false);
        }
    }

    /// <summary>
    /// Answers the continue prompt. Yes runs the parked question and spends one dreamtime. No reads
    /// the character from that parked code and shows 60000010 + cidx, which the SYSTEM_MESSAGE
    /// branch handles like the other per-character messages.
    /// </summary>
    public void InteractButton_continue(bool cont) {
        InputBlockManager.Instance.Block(0.1f);
        WhoAmILib.getProperDecendent(conversation, new int[] { 2, 1 }, "continueSelect").SetActive(false);
        if (cont) {
            cur_state = INGAME_STATE.QUESTION;
            conv_runMainText(cur_dialogue_code);
            cur_week.dreamtime--;
            conv_setDreamtime(cur_week.dreamtime);
            conv_runDreamtimeAnim(false);
        }
        else {
            cur_state = INGAME_STATE.SYSTEM_MESSAGE;
            int cidx = WhoAmILib.getCIdx(cur_dialogue_code);
            cur_dialogue_code = 60000010 + cidx;
            conv_runMainText(cur_dialogue_code);
        }
    }

    public void InteractButton_selectCharacter(int index) {
        InputBlockManager.Instance.Block(0.1f);
        StartCoroutine(InteractButton_selectCharacter_IE(index));
    }

    /// <summary>
    /// Index 4 is the button shown by char_setSelectCharacter once someone has been talked to; it
    /// goes to message 60000050, which leads to results. Picking a character already on screen
    /// skips the blink and the entrance.
    /// </summary>
    IEnumerator InteractButton_selectCharacter_IE(int index) {
        select_character.SetActive(false);
        if (index == 4) {
            cur_state = INGAME_STATE.SYSTEM_MESSAGE;
            cur_dialogue_code = 60000050;
            conv_runMainText(cur_dialogue_code);
            yield break;
        }

        if (toCharacter(index) != cur_character) {
            InputBlockManager.Instance.Block(2);
            FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLINK);
            yield return new WaitForSeconds(0.25f);
            conv_setBackground(index);
            character_anim[fromCharacter(cur_character)].gameObject.SetActive(false);
            yield return new WaitForSeconds(0.25f);

            cur_character = toCharacter(index);
            conv_fadeInCharacter(cur_character);
            yield return new WaitForSeconds(1.5f);
        }

        // The tutorial shows a tutorial message whose code is 10000000 below the character's first
        // question code. InteractButton_tutorialMessageBox converts back to the question when that
        // message ends.
        if (onTutorial) {
            cur_state = INGAME_STATE.TUTORIAL_MESSAGE;
            cur_dialogue_code = WhoAmILib.toQuestion(cur_week.WeekCode, index, 0) - 10000000;
            MessageController.Instance.EnableMessage(MESSAGE_TYPE.TUTORIAL, false, cur_dialogue_code);
        }
        else {
            cur_state = INGAME_STATE.QUESTION;
            cur_dialogue_code = WhoAmILib.toQuestion(cur_week.WeekCode, index, 0);
            conv_runMainText(cur_dialogue_code);
            // A first question with no answers applies its stat change as soon as it is shown,
            // since no answer will carry one.
            if (!LanguageManager2.Instance.keyExists(WhoAmILib.toAnswer(cur_week.WeekCode, index, 0, 0))) {
                cur_week.addStatMod(cur_dialogue_code);
                conv_showStatModAnim(cur_dialogue_code);
            }
        }
        // These run after every wait above, so the character is marked as talked to and dreamtime
        // is spent only once the question is on screen.
        cur_week.setAlreadyTalked(index);
        cur_week.dreamtime--;
        conv_setDreamtime(cur_week.dreamtime);
        conv_runDreamtimeAnim(false);
    }

    public void InteractButton_selectAnswer(int index) {
        InputBlockManager.Instance.Block(0.1f);
        int week = cur_week.WeekCode;
        int cidx = WhoAmILib.getCIdx(cur_dialogue_code);
        int qidx = WhoAmILib.getQIdx(cur_dialogue_code);

        // The response code is derived from the question's character, question index and the
        // chosen answer position. Its stat change is applied before the text runs.
        cur_dialogue_code = WhoAmILib.toResponse(week, cidx, qidx, index);
        select_answer.SetActive(false);
        cur_state = INGAME_STATE.RESPONSE;
        cur_week.addStatMod(cur_dialogue_code);
        conv_showStatModAnim(cur_dialogue_code);
        conv_runMainText(cur_dialogue_code);
    }

    /// <summary>
    /// Drives the tutorial message box by code. Listed codes trigger scene changes, and any other
    /// code steps to the next message.
    /// </summary>
    public void InteractButton_tutorialMessageBox() {
        InputBlockManager.Instance.Block(0.1f);
        switch (cur_dialogue_code) {
            case 19800009:
                StartCoroutine(tutorial_toMonologue());
                break;
            case 19800029:
                MessageController.Instance.DisableMessage();
                cur_state = INGAME_STATE.SELECT_CHARACTER;
                char_Show();
                OptionManager2.Instance.changeBGM(3);
                break;
            // Each character's tutorial intro ends on one of these codes. The character index is
            // read back from the code to start that character's real first question.
            case 29800001:
            case 29810001:
            case 29820001:
            case 29830001:
                MessageController.Instance.DisableMessage();
                cur_state = INGAME_STATE.QUESTION;
                int cidx = WhoAmILib.getCIdx(cur_dialogue_code);
                cur_dialogue_code = WhoAmILib.toQuestion(cur_week.WeekCode, cidx, 0);
                conv_runMainText(cur_dialogue_code);
                break;
            case 59800001:
                StartCoroutine(tutorial_toResult());
                break;
            // The last tutorial message saves with LoadType NEXT_STARTER.
            case 59800008:
                MessageController.Instance.DisableMessage();
                DataManager.Instance.LoadType = LOAD_TYPE.NEXT_STARTER;
                DataManager.Instance.Save(false);
                break;
            default:
                cur_dialogue_code++;
                MessageController.Instance.UpdateMessage(cur_dialogue_code);
                break;
        }
    }
    /// <summary>
    /// Fades the conversation in behind the closing tutorial message, brings in the first character
    /// and music, and then resumes the monologue at the line after the current code.
    /// </summary>
    IEnumerator tutorial_toMonologue() {
        InputBlockManager.Instance.Block(3);
        FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLACK_IN);
        MessageController.Instance.DisableMessage();
        conversation.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        cur_character = INGAME_CHARACTER.DOROTHY;
        conv_fadeInCharacter(cur_character);
        OptionManager2.Instance.PlayBGM(2, 0.5f);
        yield return new WaitForSeconds(1.5f);

        cur_state = INGAME_STATE.MONOLOGUE;
        cur_dialogue_code++;
        conv_runMainText(cur_dialogue_code);
    }
    /// <summary>
    /// Opens results without the stat animation, then three seconds later shows the next tutorial
    /// message over them.
    /// </summary>
    IEnumerator tutorial_toResult() {
        MessageController.Instance.DisableMessage();
        toResult(true);
        yield return new WaitForSeconds(3);
        cur_dialogue_code++;
        MessageController.Instance.EnableMessage(MESSAGE_TYPE.TUTORIAL, false, cur_dialogue_code);
    }

    public void InteractButton_result(bool next_week) {
        if (next_week) {
            // A full stat 0 ends the run with ending card 5 instead of starting another week.
            if (DataManager.Instance.Flow.stats[0] >= ConstData.STATS_MAX[0]) {
                EndingCardController.Instance.showEnding(5, true);
                StartCoroutine(setActiveFalse_Ending());
                OptionManager2.Instance.PlayBGM(9, 0.5f);
            }
            else {
                // CurWeekCode is set to -1 before the next week starts, including when goodbye
                // scenes run first.
                DataManager.Instance.CurWeekCode = -1;
                if (cur_week.GoodbyeStatList.Count > 0) {
                    StartCoroutine(runGoodbyeStat());
                }
                else {
                    startNewWeek();
                }
            }
        } else {
            StartCoroutine(gotoMain());
        }
    }

    IEnumerator gotoMain() {
        MainManager.Instance.gotoMain();
        yield return new WaitForSeconds(1.5f);
        // The menu track depends on whether any ending has been recorded. The in-game panels are
        // turned off only after the 1.5 second transition to the main menu.
        int bgm_index = DataManager.Instance.Archive.recentEnding == 0 ? (int)BGM.MAIN_STEP_1 : (int)BGM.MID_FINISH;
        OptionManager2.Instance.PlayBGM(bgm_index, 1f);
        for (int i = 0; i < ingame.transform.childCount; i++) {
            WhoAmILib.getDecendent(ingame, i).SetActive(false);
        }
        ingame.SetActive(false);
    }

    /// <summary>
    /// Pops one character index from the front of the goodbye queue and plays that character's
    /// goodbye in the conversation panel. The GOODBYE_STAT branch calls it again until the queue is
    /// empty. Callers check the count first, and the exception marks a call on an empty queue.
    /// </summary>
    IEnumerator runGoodbyeStat() {
        if (cur_week.GoodbyeStatList.Count == 0) {
            throw new UnityException("RUN GOODBYE: INVALID CALL");
        }
        int cidx = cur_week.GoodbyeStatList[0];
        cur_week.GoodbyeStatList.RemoveAt(0);

        InputBlockManager.Instance.Block(2);
        FadeController.Instance.ApplyBasicFade(FADE_TYPE.BLINK);
        yield return new WaitForSeconds(0.25f);
        result.SetActive(false);
        conversation.SetActive(true);
        main_text.text = string.Empty;
        conv_setBackground(cidx);
        for (int i = 0; i < character_anim.Length; i++) {
            character_anim[i].gameObject.SetActive(false);
        }
        cur_character = toCharacter(cidx);
        conv_fadeInCharacter(cur_character);
        yield return new WaitForSeconds(1.5f);
        cur_dialogue_code = WhoAmILib.toGoodbye_Stat(cidx);
        cur_state = INGAME_STATE.GOODBYE_STAT;
        conv_runMainText(cur_dialogue_code);

    }

    #endregion

    #region UTIL METHOD
    /// <summary>
    /// Maps the enum to the array index used by character_anim; anything other than the first three
    /// values maps to 3.
    /// </summary>
    int fromCharacter(INGAME_CHARACTER ch) {
        switch (ch) {
            case INGAME_CHARACTER.DOROTHY:
                return 0;
            case INGAME_CHARACTER.ALICE:
                return 1;
            case INGAME_CHARACTER.GRETEL:
                return 2;
            default:
                return 3;
        }
    }

    /// <summary>
    /// Inverse of fromCharacter for indices 0 to 3. Any other index throws, so character-select
    /// index 4 must be handled before this is called.
    /// </summary>
    INGAME_CHARACTER toCharacter(int index) {
        switch (index) {
            case 0:
                return INGAME_CHARACTER.DOROTHY;
            case 1:
                return INGAME_CHARACTER.ALICE;
            case 2:
                return INGAME_CHARACTER.GRETEL;
            case 3:
                return INGAME_CHARACTER.CINDY;
        }
        throw new UnityException("ERROR GET CHARACTER: invalid index" + index);
    }
    #endregion
}
