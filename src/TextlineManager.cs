/*
 * Drives the game's dialogue text. It turns the current game state into numeric text codes,
 * resolves them through LanguageManager2 into strings, queues them and shows them one at a time in
 * one of two text boxes. FlowManager.current supplies the state (currentState, currentCharacter,
 * daycode, questionNum), and this component calls back into it through ChangeStats, ChangeFace and
 * GoToNextState. DecideText and DecideResponse append lines to textList and call Run to show the
 * line at textIndex. Each later ShowNextText call does one of three things: it completes a line
 * that is still being revealed, shows the next queued line, or clears the queue and asks
 * FlowManager to advance. Start must run before any Decide method, because it fills the code
 * tables those methods read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake publishes each instance through the static current field, so if several instances wake,
/// the last one to run Awake is the one other code reaches.
/// </summary>
public class TextlineManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and never cleared here, so it keeps pointing at this component for as long
    /// as no other instance wakes.
    /// </summary>
    public static TextlineManager current;
    /// <summary>
    /// Chosen by DecideEventText for daycode 19800000. That daycode would map to slot 98, outside
    /// dayEvents, so it is checked first.
    /// </summary>
    EventText firstEvent;
    /// <summary>
    /// Chosen by DecideEventText for daycode 19900000. That daycode would map to slot 99, outside
    /// dayEvents, so it is checked first.
    /// </summary>
    EventText finalEvent;
    /// <summary>
    /// Set by DecideEventText. DecideText reads its monologue in the Monologue state and
    /// DecideDialogue reads its conversation, so DecideEventText has to run first for the current
    /// day.
    /// </summary>
    public EventText currentEventText;
    /// <summary>
    /// Set by DecideDialogue. The Question state reads its question codes and mono flag, and
    /// DecideResponse reads its answer rows, so DecideDialogue must run before both.
    /// </summary>
    public Dialogue currentDialogue;

    /// <summary>
    /// Holds 19800010 to 19800024 after GetFixedText. As with every table here, the array length
    /// decides how many consecutive codes the matching loop writes.
    /// </summary>
    int[] monologue_1st = new int[15];
    /// <summary>
    /// Receives 19800000 to 19800009. monologue_1st and tutorial_2 continue directly after it, so
    /// the three tables together cover 19800000 to 19800029 with no gaps or overlaps.
    /// </summary>
    int[] tutorial_1 = new int[10];
    int[] tutorial_2 = new int[5];
    /// <summary>
    /// The four per-character tutorial tables hold two codes each, with bases 10000 apart.
    /// DecideText picks one of them by currentCharacter in the Tutorial_C state.
    /// </summary>
    int[] tutorial_D = new int[2];
    int[] tutorial_A = new int[2];
    int[] tutorial_G = new int[2];
    int[] tutorial_C = new int[2];
    /// <summary>
    /// Receives 59800000 and 59800001. tutorial_4 starts right after at 59800002 and runs to
    /// 59800008.
    /// </summary>
    int[] tutorial_3 = new int[2];
    int[] tutorial_4 = new int[7];

    /// <summary>
    /// These four single-line tables, together with continueConv, are indexed by the integer value
    /// of FlowManager.current.currentCharacter. A character value outside 0 to 3 would index past
    /// their end.
    /// </summary>
    int[] endConv_normal = new int[4];
    int[] endConv_forced = new int[4];
    int[] endConv_selected = new int[4];
    int[] continueConv = new int[4];
    /// <summary>
    /// Read as a whole in the GoodBye_D state and holds 39903000 to 39903003.
    /// </summary>
    int[] goodBye_D = new int[4];
    /// <summary>
    /// Each goodbye pair puts its N table at a base ending in 0000 and its E table 1000 higher, so
    /// even the 18-code tables stay inside their own band. The Result_A, Result_G and Result_C
    /// states read the N tables, and GoodBye_E reads the E tables.
    /// </summary>
    int[] goodBye_AN = new int[13];
    int[] goodBye_AE = new int[16];
    int[] goodBye_GN = new int[12];
    int[] goodBye_GE = new int[18];
    int[] goodBye_CN = new int[13];
    int[] goodBye_CE = new int[18];
    /// <summary>
    /// Two single-line codes, shown in the EndCounsel_N and EndCounsel_E states respectively.
    /// </summary>
    int endCounsel_normal = 60000050;
    int endCounsel_exhausted = 60000040;

    /// <summary>
    /// Forty slots filled by GetEventText. DecideEventText reaches slot n through daycode 10000000
    /// + n * 100000.
    /// </summary>
    EventText[] dayEvents = new EventText[40];

    /// <summary>
    /// Single-line codes for the InitializeFlowData, SkipWeek0 and GetDreamTime states. Each is
    /// resolved with the single-code overload of codeToString.
    /// </summary>
    int initializeFlowData = 60000070;
    int skipWeek0 = 60000071;
    int getDreamTime = 60000072;

    /// <summary>
    /// Position of the next queued line to show. Initiate advances it after reading, and
    /// showNextText resets it to 0 once the queue is used up.
    /// </summary>
    int textIndex;
    /// <summary>
    /// Always one of the two textBox entries. ShowText, ShowStringExptCmd and ArrowActive compare
    /// it with textBox[0] to pick the matching effect and arrow, so textBox, textEffect and arrow
    /// must stay aligned by index.
    /// </summary>
    public Text currentText;
    /// <summary>
    /// Slot 0 is used when DecideText is called with ifTutorial true. Slot 1 is used for all other
    /// text, including every response from DecideResponse.
    /// </summary>
    public Text[] textBox = new Text[2];
    public JuicedText[] textEffect = new JuicedText[2];
    public GameObject[] arrow = new GameObject[2];
    /// <summary>
    /// True from ShowText until EndShowText or ShowStringExptCmd clears it. While it is true, a
    /// ShowNextText call completes the current line instead of moving on.
    /// </summary>
    bool isShowing;
    /// <summary>
    /// The line currently on screen. Any leading image command has already been stripped off by
    /// ShowText.
    /// </summary>
    string content;
    /// <summary>
    /// Queue of resolved lines. DecideText and DecideResponse only append to it and only
    /// showNextText clears it, so lines added before the queue is drained play after the lines
    /// already waiting.
    /// </summary>
    List<string> textList = new List<string>();
    /// <summary>
    /// GetFixedText writes 60000080 to 60000083 here and 60000084 to 60000087 into integrateLevel
    /// during Start, overwriting anything stored with the scene. Both arrays are public for other
    /// components.
    /// </summary>
    [HideInInspector] public int[] stressLevel = new int[4];
    [HideInInspector] public int[] integrateLevel = new int[4];

    /// <summary>
    /// Unity runs Awake on scene objects before any of their Start methods, so other components can
    /// use TextlineManager.current from their own Start.
    /// </summary>
    private void Awake()
    {
        current = this;
    }

    /// <summary>
    /// Fills the fixed code tables, then the day events. DecideText, DecideEventText and
    /// DecideDialogue read both, so calls made before this Start would find zeroed codes and empty
    /// slots.
    /// </summary>
    void Start()
    {
        GetFixedText();
        GetEventText();
    }

    /// <summary>
    /// Each loop writes base + i for i from 0 up to the table length, so the first entry equals the
    /// base and the last is base + length - 1. For example, tutorial_4 has length 7 and base
    /// 59800002, so it ends at 59800008.
    /// </summary>
    void GetFixedText()
    {
        // The loop order does not matter, because each table is written from its own base and none
        // of the loops reads another table.
        for (int i = 0; i < tutorial_1.Length; i++)
        {
            tutorial_1[i] = 19800000 + i;
        }
        for (int i = 0; i < monologue_1st.Length; i++)
        {
            monologue_1st[i] = 19800010 + i;
        }
        for (int i = 0; i < tutorial_2.Length; i++)
        {
            tutorial_2[i] = 19800025 + i;
        }
        for (int i = 0; i < tutorial_D.Length; i++)
        {
            tutorial_D[i] = 29800000 + i;
        }
        for (int i = 0; i < tutorial_A.Length; i++)
        {
            tutorial_A[i] = 29810000 + i;
        }
        for (int i = 0; i < tutorial_G.Length; i++)
        {
            tutorial_G[i] = 29820000 + i;
        }
        for (int i = 0; i < tutorial_C.Length; i++)
        {
            tutorial_C[i] = 29830000 + i;
        }
        for (int i = 0; i < tutorial_3.Length; i++)
        {
            tutorial_3[i] = 59800000 + i;
        }
        for (int i = 0; i < tutorial_4.Length; i++)
        {
            tutorial_4[i] = 59800002 + i;
        }

        // One loop fills the four character-indexed tables together because they share length 4.
        // For example, index 2 gets 60000002, 60000022, 60000012 and 60000062.
        for (int i = 0; i < 4; i++)
        {
            endConv_normal[i] = 60000000 + i;
            endConv_forced[i] = 60000020 + i;
            endConv_selected[i] = 60000010 + i;
            continueConv[i] = 60000060 + i;
        }
        // The goodbye tables are read as whole lists, not by character index, so each one's length
        // sets how many lines that goodbye queues.
        for (int i = 0; i < goodBye_D.Length; i++)
        {
            goodBye_D[i] = 39903000 + i;
        }
        for (int i = 0; i < goodBye_AN.Length; i++)
        {
            goodBye_AN[i] = 19710000 + i;
        }
        for (int i = 0; i < goodBye_AE.Length; i++)
        {
            goodBye_AE[i] = 19711000 + i;
        }
        for (int i = 0; i < goodBye_GN.Length; i++)
        {
            goodBye_GN[i] = 19720000 + i;
        }
        for (int i = 0; i < goodBye_GE.Length; i++)
        {
            goodBye_GE[i] = 19721000 + i;
        }
        for (int i = 0; i < goodBye_CN.Length; i++)
        {
            goodBye_CN[i] = 19730000 + i;
        }
        for (int i = 0; i < goodBye_CE.Length; i++)
        {
            goodBye_CE[i] = 19731000 + i;
        }


        // stressLevel and integrateLevel are filled side by side, giving two adjacent runs of
        // four: 60000080 to 60000083, then 60000084 to 60000087.
        for (int i = 0; i < 4; i++)
        {
            stressLevel[i] = 60000080 + i;
            integrateLevel[i] = 60000084 + i;
        }
    }
    /// <summary>
    /// Builds every EventText once. Each base code equals the daycode that DecideEventText maps to
    /// that slot; for example, dayEvents[13] uses 11300000 because 11300000 / 100000 - 100 = 13.
    /// </summary>
    void GetEventText()
    {
        // firstEvent and finalEvent use the two daycodes DecideEventText checks before it applies
        // the slot formula, so they can sit outside dayEvents.
        firstEvent = new EventText(19800000, 15, false, new int[] { 1, 1, 1, 1 });
        finalEvent = new EventText(19900000, 11, false, new int[] { 3, 0, 0, 0 });
        // Slots run in base-code order, 100000 apart from 10000000 to 13900000. Inserting or
        // reordering an entry would break the match with DecideEventText's formula.
        dayEvents[0] = new EventText(10000000, 7, false, new int[] { 4, 2, 2, 1 });
        dayEvents[1] = new EventText(10100000, 5, false, new int[] { 4, 1, 1, 1 });
        dayEvents[2] = new EventText(10200000, 3, false, new int[] { 4, 2, 1, 1 });
        dayEvents[3] = new EventText(10300000, 6, false, new int[] { 3, 1, 1, 1 });
        dayEvents[4] = new EventText(10400000, 6, false, new int[] { 1, 1, 1, 1 });
        dayEvents[5] = new EventText(10500000, 5, false, new int[] { 4, 1, 1, 1 });
        dayEvents[6] = new EventText(10600000, 6, false, new int[] { 4, 1, 1, 1 });
        dayEvents[7] = new EventText(10700000, 5, false, new int[] { 4, 1, 1, 1 });
        dayEvents[8] = new EventText(10800000, 5, false, new int[] { 4, 1, 1, 1 });
        // Slots 9, 19, 29 and 39 are the only entries built with true and an all-zero array. Every
        // other slot, including firstEvent and finalEvent, passes false.
        dayEvents[9] = new EventText(10900000, 7, true, new int[] { 0, 0, 0, 0 });
        dayEvents[10] = new EventText(11000000, 6, false, new int[] { 3, 5, 2, 1 });
        dayEvents[11] = new EventText(11100000, 7, false, new int[] { 3, 5, 1, 1 });
        dayEvents[12] = new EventText(11200000, 6, false, new int[] { 3, 5, 1, 1 });
        dayEvents[13] = new EventText(11300000, 5, false, new int[] { 3, 5, 1, 1 });
        dayEvents[14] = new EventText(11400000, 4, false, new int[] { 1, 0, 1, 1 });
        dayEvents[15] = new EventText(11500000, 5, false, new int[] { 3, 4, 1, 1 });
        dayEvents[16] = new EventText(11600000, 5, false, new int[] { 3, 4, 1, 1 });
        dayEvents[17] = new EventText(11700000, 7, false, new int[] { 3, 4, 2, 1 });
        dayEvents[18] = new EventText(11800000, 6, false, new int[] { 3, 4, 1, 1 });
        dayEvents[19] = new EventText(11900000, 11, true, new int[] { 0, 0, 0, 0 });
        dayEvents[20] = new EventText(12000000, 7, false, new int[] { 3, 1, 4, 1 });
        dayEvents[21] = new EventText(12100000, 8, false, new int[] { 3, 1, 5, 1 });
        dayEvents[22] = new EventText(12200000, 7, false, new int[] { 5, 1, 5, 1 });
        dayEvents[23] = new EventText(12300000, 6, false, new int[] { 3, 1, 5, 1 });
        dayEvents[24] = new EventText(12400000, 8, false, new int[] { 1, 1, 0, 1 });
        dayEvents[25] = new EventText(12500000, 7, false, new int[] { 3, 1, 5, 1 });
        dayEvents[26] = new EventText(12600000, 9, false, new int[] { 3, 1, 4, 1 });
        dayEvents[27] = new EventText(12700000, 8, false, new int[] { 3, 1, 4, 1 });
        dayEvents[28] = new EventText(12800000, 4, false, new int[] { 3, 1, 4, 1 });
        dayEvents[29] = new EventText(12900000, 14, true, new int[] { 0, 0, 0, 0 });
        dayEvents[30] = new EventText(13000000, 7, false, new int[] { 3, 1, 1, 5 });
        dayEvents[31] = new EventText(13100000, 6, false, new int[] { 3, 1, 1, 4 });
        dayEvents[32] = new EventText(13200000, 6, false, new int[] { 3, 1, 1, 5 });
        dayEvents[33] = new EventText(13300000, 6, false, new int[] { 3, 1, 1, 5 });
        dayEvents[34] = new EventText(13400000, 12, false, new int[] { 1, 1, 1, 0 });
        dayEvents[35] = new EventText(13500000, 7, false, new int[] { 3, 1, 1, 4 });
        dayEvents[36] = new EventText(13600000, 6, false, new int[] { 3, 1, 1, 5 });
        dayEvents[37] = new EventText(13700000, 7, false, new int[] { 3, 1, 1, 5 });
        dayEvents[38] = new EventText(13800000, 7, false, new int[] { 3, 1, 1, 4 });
        dayEvents[39] = new EventText(13900000, 12, true, new int[] { 0, 0, 0, 0 });
    }
    /// <summary>
    /// Selects currentEventText from FlowManager's daycode. DecideText and DecideDialogue read
    /// whatever was selected last, so this must run whenever the day changes.
    /// </summary>
    public void DecideEventText()
    {
        int daycode = FlowManager.current.daycode;
        // The two special daycodes are tested first. If they reached the formula below they would
        // give slots 98 and 99, beyond the 40-entry array.
        if (daycode == 19800000)
        {
            currentEventText = firstEvent;
        }
        else if (daycode == 19900000)
        {
            currentEventText = finalEvent;
        }
        else
        {
            // Integer division drops the low five digits and subtracting 100 gives the slot:
            // 10000000 gives 0, 11300000 gives 13 and 13900000 gives 39. Any daycode from 10000000
            // to 13999999 stays in range, while one outside that span makes the array access throw
            // IndexOutOfRangeException.
            int index = daycode / 100000 - 100;
            currentEventText = dayEvents[index];
        }
    }

    /// <summary>
    /// Chooses the box, resolves the code table for FlowManager's current state into strings,
    /// appends them to textList, then starts display with Run. The default false selects the
    /// regular box, which is how DecideDialogue calls it.
    /// </summary>
    public void DecideText(bool ifTutorial = false)
    {
        // The box is chosen before the switch because Run and the later effect and arrow lookups
        // all compare currentText with textBox[0].
        if (ifTutorial)
        {
            currentText = textBox[0];
        }
        else
        {
            currentText = textBox[1];
        }
        // Each handled state below assigns this. Table states queue several lines, while
        // single-code states wrap one string in a one-element array.
        string[] decidedText = null;

        // States that read currentEventText or currentDialogue depend on DecideEventText or
        // DecideDialogue having run earlier for the same day or question.
        switch (FlowManager.current.currentState)
        {
            case FlowState.InitializeFlowData:
                // Only this state turns the two-character sequence backslash-n in the resolved
                // text into a real line break. Other states show such a sequence literally.
                decidedText = new string[] { codeToString(initializeFlowData).Replace("\\n", "\n") };
                break;
            case FlowState.SkipWeek0:
                decidedText = new string[] { codeToString(skipWeek0) };
                break;
            case FlowState.Tutorial_1:
                decidedText = codeToString(tutorial_1);
                break;
            case FlowState.Monologue:
                // Uses the monologue of whichever EventText DecideEventText selected last, so the
                // Monologue state shows that day's lines.
                decidedText = codeToString(currentEventText.monologue);
                break;
            case FlowState.Tutorial_2:
                decidedText = codeToString(tutorial_2);
                break;
            case FlowState.GetDreamTime:
                decidedText = new string[] { codeToString(getDreamTime) };
                break;
            // Cases cover Alice, Gretel and Cindy, each reading its whole E goodbye table.
            case FlowState.GoodBye_E:
                switch (FlowManager.current.currentCharacter)
                {
                    case Character.Alice:
                        decidedText = codeToString(goodBye_AE);
                        break;
                    case Character.Gretel:
                        decidedText = codeToString(goodBye_GE);
                        break;
                    case Character.Cindy:
                        decidedText = codeToString(goodBye_CE);
                        break;
                }
                break;
            // Every character has its own two-line tutorial table here, chosen by the current
            // character.
            case FlowState.Tutorial_C:
                switch (FlowManager.current.currentCharacter)
                {
                    case Character.Dorothy:
                        decidedText = codeToString(tutorial_D);
                        break;
                    case Character.Alice:
                        decidedText = codeToString(tutorial_A);
                        break;
                    case Character.Gretel:
                        decidedText = codeToString(tutorial_G);
                        break;
                    case Character.Cindy:
                        decidedText = codeToString(tutorial_C);
                        break;
                }
                break;
            // Shows the question lines. When the dialogue is marked mono, its first question code
            // plus 10000000 is also scored right away, before the lines are queued. For example,
            // 30010000 becomes 40010000, which JudgeStatusChange turns into flag 400100.
            case FlowState.Question:
                decidedText = codeToString(currentDialogue.question);
                if (currentDialogue.mono)
                {
                    JudgeStatusChange(currentDialogue.question[0] + 10000000);
                }
                break;
            case FlowState.EndCounsel_E:
                decidedText = new string[] { codeToString(endCounsel_exhausted) };
                break;
            case FlowState.EndConversation_F:
                // The character's enum value picks one of the four forced-end codes, and only that
                // single line is queued.
                decidedText = new string[] { codeToString(endConv_forced[(int)FlowManager.current.currentCharacter])};
                break;
            case FlowState.GoodBye_D:
                decidedText = codeToString(goodBye_D);
                break;
            case FlowState.EndConversation_N:
                // Same indexing as the forced case, but reads the normal-end table.
                decidedText = new string[] { codeToString(endConv_normal[(int)FlowManager.current.currentCharacter]) };
                break;
            case FlowState.Tutorial_3:
                decidedText = codeToString(tutorial_3);
                break;
            case FlowState.EndCounsel_N:
                decidedText = new string[] { codeToString(endCounsel_normal) };
                break;
            case FlowState.Tutorial_4:
                decidedText = codeToString(tutorial_4);
                break;
            // The three Result states reuse the N goodbye tables that GoodBye_E does not read.
            case FlowState.Result_A:
                decidedText = codeToString(goodBye_AN);
                break;
            case FlowState.Result_G:
                decidedText = codeToString(goodBye_GN);
                break;
            case FlowState.Result_C:
                decidedText = codeToString(goodBye_CN);
                break;
            case FlowState.ContinueConversation:
                // Uses the character-indexed continueConv table. This is also one of the states
                // whose last line showNextText leaves on screen.
                decidedText = new string[] { codeToString(continueConv[(int)FlowManager.current.currentCharacter]) };
                break;
        }

        // Lines are appended, not replaced. Run then shows textList[textIndex], which is the first
        // new line only if the queue was empty beforehand.
        for(int i = 0; i < decidedText.Length; i++)
        {
            textList.Add(decidedText[i]);
        }
        Run();
    }
    /// <summary>
    /// Shows the lines of one answer row and scores it. Element 0 of the row is a status code, not
    /// a line. The loop starts at 1 so only the rest are queued, and element 0 goes to
    /// JudgeStatusChange after display begins. ans_num must be a valid row index of
    /// currentDialogue.answer.
    /// </summary>
    public void DecideResponse(int ans_num)
    {
        // Responses always use the regular box, even if the question was shown in the tutorial
        // box.
        currentText = textBox[1];
        string[] decidedText = codeToString(currentDialogue.answer[ans_num]);
        for(int i = 1; i < decidedText.Length; i++)
        {
            textList.Add(decidedText[i]);
        }
        Run();
        // Scoring happens after Run, so any ChangeStats effects follow the first response line
        // appearing.
        JudgeStatusChange(currentDialogue.answer[ans_num][0]);
    }

    /// <summary>
    /// Converts a scoring code into five stat deltas and passes them to FlowManager.ChangeStats.
    /// Both answers and mono questions are scored through here.
    /// </summary>
    void JudgeStatusChange(int code)
    {
        // Integer division drops the last two digits, so every code from 40100100 to 40100199
        // becomes flag 401001.
        int flag = code / 100;
        // Defaults to five zeros. A flag without a case still reaches ChangeStats, with all-zero
        // deltas.
        int[] num = new int[5];
        // Cases are listed in ascending flag order, grouped by their first four digits, and each
        // case replaces the default with a new five-element array.
        switch (flag)
        {
            // Flags 400000 to 400302. A code of 40000057 becomes 400000 and subtracts 1 from the
            // first value. Flag 400003 falls between the listed cases, so it matches nothing and
            // gives zero deltas.
            case 400000:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 400001:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 400002:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 400010:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 400011:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 400012:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 400020:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 400021:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 400022:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 400030:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 400031:
                num = new int[] { -1, -1, 0, -1, 0 };
                break;
            case 400032:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 400100:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 400101:
                num = new int[] { 1, -1, 0, 0, 0 };
                break;
            case 400102:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 400110:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 400111:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 400112:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 400200:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 400201:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 400202:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 400210:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 400211:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 400212:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 400300:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 400301:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 400302:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            // 401000 lists all zeros, which has the same effect as having no case at all. A code
            // of 40100150 divides to 401001 and adds 1 to the first two values.
            case 401000:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 401001:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 401002:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 401010:
                num = new int[] { -2, 0, 0, 0, 0 };
                break;
            case 401011:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 401012:
                num = new int[] { 0, 0, 0, -1, 0 };
                break;
            case 401020:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 401021:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 401022:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 401030:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 401031:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 401032:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 401100:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 401101:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 401102:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 401200:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 401201:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 401202:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 401300:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 401301:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 401302:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            // A code of 40201000 gives flag 402010, which passes (2, 0, 0, -1, 0) to ChangeStats.
            // Flag 402003 has no case and changes nothing.
            case 402000:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 402001:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 402002:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 402010:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 402011:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 402012:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 402020:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 402021:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 402022:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 402030:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 402031:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 402032:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 402100:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 402101:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 402102:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 402110:
                num = new int[] { 0, -2, 0, 0, 0 };
                break;
            case 402111:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 402112:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 402200:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 402201:
                num = new int[] { 0, 0, -1, 0, 0 };
                break;
            case 402202:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 402300:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 402301:
                num = new int[] { 0, 0, 0, -1, 0 };
                break;
            case 402302:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            // A code of 40301000 gives 403010, which changes three values at once: +2 on the first
            // and -1 on both the third and fourth.
            case 403000:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 403001:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 403002:
                num = new int[] { -2, 0, 0, 0, 0 };
                break;
            case 403010:
                num = new int[] { 2, 0, -1, -1, 0 };
                break;
            case 403011:
                num = new int[] { 0, 1, 0, 1, 0 };
                break;
            case 403012:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 403020:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 403021:
                num = new int[] { 1, 0, 1, 1, 0 };
                break;
            case 403022:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 403100:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 403101:
                num = new int[] { 0, 2, 0, 0, 0 };
                break;
            case 403102:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 403200:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 403201:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 403202:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 403300:
                num = new int[] { 0, 0, 0, 2, 0 };
                break;
            case 403301:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 403302:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            // The four flags 404000, 404100, 404200 and 404300 all assign zeros, so no code in the
            // 404 range changes any stat, listed or not.
            case 404000:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 404100:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 404200:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 404300:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            // A code of 40503200 gives 405032 and subtracts 2 from the first value. 405000 to
            // 405002 assign zeros.
            case 405000:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 405001:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 405002:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 405010:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 405011:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 405012:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 405020:
                num = new int[] { -1, 0, -1, 0, 0 };
                break;
            case 405021:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 405022:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 405030:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 405031:
                num = new int[] { 0, 0, -1, 0, 0 };
                break;
            case 405032:
                num = new int[] { -2, 0, 0, 0, 0 };
                break;
            case 405100:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 405101:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 405102:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 405200:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 405201:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 405202:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 405300:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 405301:
                num = new int[] { 0, 0, 0, -1, 0 };
                break;
            case 405302:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            // 406201 and 406202 both give (1, 0, -2, 0, 0), so a code of 40620250 has the same
            // effect as 40620100.
            case 406000:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 406001:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 406002:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 406010:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 406011:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 406012:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 406020:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 406021:
                num = new int[] { 2, 1, 0, 0, 0 };
                break;
            case 406022:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 406030:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 406031:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 406032:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 406100:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 406101:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 406102:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 406200:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 406201:
                num = new int[] { 1, 0, -2, 0, 0 };
                break;
            case 406202:
                num = new int[] { 1, 0, -2, 0, 0 };
                break;
            case 406300:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            // A code of 40703200 gives 407032 and (-2, -1, 0, 0, 0). 407000, 407102, 407200 and
            // 407202 assign zeros.
            case 407000:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 407001:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 407002:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 407010:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 407011:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 407012:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 407020:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 407021:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 407022:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 407030:
                num = new int[] { -2, 0, 0, 0, 0 };
                break;
            case 407031:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 407032:
                num = new int[] { -2, -1, 0, 0, 0 };
                break;
            case 407100:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 407101:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 407102:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 407200:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 407201:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 407202:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 407300:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            // A code of 40830099 still maps to 408300, because the trailing 99 is dropped. That
            // flag subtracts 1 from the first value and adds 1 to each of the next three.
            case 408000:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 408001:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 408002:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 408010:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 408011:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 408012:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 408020:
                num = new int[] { -1, -2, 0, 0, 0 };
                break;
            case 408021:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 408022:
                num = new int[] { 1, 0, -1, -1, 0 };
                break;
            case 408030:
                num = new int[] { -2, -2, 0, 0, 0 };
                break;
            case 408031:
                num = new int[] { -2, 0, 1, 1, 0 };
                break;
            case 408032:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 408100:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 408101:
                num = new int[] { -1, -2, 0, 0, 0 };
                break;
            case 408102:
                num = new int[] { 1, 2, 0, 0, 0 };
                break;
            case 408200:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 408201:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 408202:
                num = new int[] { -1, 0, 2, 0, 0 };
                break;
            case 408300:
                num = new int[] { -1, 1, 1, 1, 0 };
                break;
            // No flag from 409000 to 409999 has a case, so codes 40900000 to 40999999 fall through
            // with zero deltas. In this group, 410101 sets the fifth value too: (2, 0, 0, 0, 1).
            case 410000:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 410001:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 410002:
                num = new int[] { 1, -1, 0, 0, 0 };
                break;
            case 410010:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 410011:
                num = new int[] { -2, 0, 0, 0, 0 };
                break;
            case 410012:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 410020:
                num = new int[] { 0, 0, 0, -1, 0 };
                break;
            case 410021:
                num = new int[] { 2, 0, 0, -2, 0 };
                break;
            case 410022:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 410100:
                num = new int[] { -1, 1, 0, 0, 0 };
                break;
            case 410101:
                num = new int[] { 2, 0, 0, 0, 1 };
                break;
            case 410102:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 410110:
                num = new int[] { 2, 0, 0, 0, 2 };
                break;
            case 410111:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 410112:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 410120:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 410121:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 410122:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 410130:
                num = new int[] { 1, 2, 0, 0, 2 };
                break;
            case 410131:
                num = new int[] { 0, -2, 0, 0, 0 };
                break;
            case 410132:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 410140:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 410141:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 410142:
                num = new int[] { 1, 2, 0, 0, 0 };
                break;
            case 410200:
                num = new int[] { 0, 0, -1, 0, 2 };
                break;
            case 410201:
                num = new int[] { 1, 0, 0, 0, 2 };
                break;
            case 410202:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 410210:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 410211:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 410212:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 410300:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            // 411120 and 411131 both resolve to (2, 0, 0, 0, 2). A code of 41112000 reaches the
            // first of them.
            case 411000:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 411001:
                num = new int[] { -2, 0, 0, 1, 0 };
                break;
            case 411002:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 411010:
                num = new int[] { -2, 0, 0, 1, 0 };
                break;
            case 411011:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 411012:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 411020:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 411021:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 411022:
                num = new int[] { 2, 0, -1, -1, 0 };
                break;
            case 411100:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 411101:
                num = new int[] { 2, 0, 0, 0, 1 };
                break;
            case 411102:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 411110:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 411111:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 411112:
                num = new int[] { 2, 0, 0, 0, 1 };
                break;
            case 411120:
                num = new int[] { 2, 0, 0, 0, 2 };
                break;
            case 411121:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 411122:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 411130:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 411131:
                num = new int[] { 2, 0, 0, 0, 2 };
                break;
            case 411132:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 411140:
                num = new int[] { 1, 2, 0, 0, 0 };
                break;
            case 411141:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 411142:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 411200:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 411201:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 411202:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 411300:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 411301:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 411302:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            // A code of 41214100 gives 412141, (-1, -2, 0, 0, 0), while its neighbour 412142 gives
            // (2, 0, 0, 0, 2). A one-digit difference in the flag changes the result completely.
            case 412000:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 412001:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 412002:
                num = new int[] { 1, -1, 0, 0, 0 };
                break;
            case 412010:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 412011:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 412012:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 412020:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 412021:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 412022:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 412100:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 412101:
                num = new int[] { 1, 0, 0, 0, 1 };
                break;
            case 412102:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 412110:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 412111:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 412112:
                num = new int[] { 2, 0, 0, 0, 2 };
                break;
            case 412120:
                num = new int[] { -1, -2, 0, 0, 0 };
                break;
            case 412121:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 412122:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 412130:
                num = new int[] { 2, 0, 0, 0, 1 };
                break;
            case 412131:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 412132:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 412140:
                num = new int[] { 1, 2, 0, 0, 0 };
                break;
            case 412141:
                num = new int[] { -1, -2, 0, 0, 0 };
                break;
            case 412142:
                num = new int[] { 2, 0, 0, 0, 2 };
                break;
            case 412200:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 412201:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 412202:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 412300:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 412301:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 412302:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            // Flags 413100 through 413132 each add 1 to the second value, and 413140 through
            // 413142 each add 2. A code of 41312500 gives 413125, which has no case and changes
            // nothing.
            case 413000:
                num = new int[] { -2, 1, 0, 0, 0 };
                break;
            case 413001:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 413002:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 413010:
                num = new int[] { 0, 2, 0, 0, 0 };
                break;
            case 413011:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 413012:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 413020:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413021:
                num = new int[] { -1, 1, 0, 0, 0 };
                break;
            case 413022:
                num = new int[] { 1, -1, 0, 0, 0 };
                break;
            case 413100:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413101:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413102:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413110:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413111:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413112:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413120:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413121:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413122:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413130:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413131:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413132:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 413140:
                num = new int[] { 0, 2, 0, 0, 0 };
                break;
            case 413141:
                num = new int[] { 0, 2, 0, 0, 0 };
                break;
            case 413142:
                num = new int[] { 0, 2, 0, 0, 0 };
                break;
            case 413200:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 413300:
                num = new int[] { 2, 0, 0, -2, 0 };
                break;
            case 413301:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 413302:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            // This group lists 414000, 414200 and 414300, all zeros. Flag 414100 has no case,
            // which yields the same zero deltas through the default.
            case 414000:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 414200:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 414300:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            // A code of 41502200 gives 415022, which changes four values at once: (1, 1, 1, -1,
            // 0).
            case 415000:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 415001:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 415002:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 415010:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 415011:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 415012:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 415020:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 415021:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 415022:
                num = new int[] { 1, 1, 1, -1, 0 };
                break;
            case 415100:
                num = new int[] { 2, 0, 0, 0, 2 };
                break;
            case 415101:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 415102:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 415110:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 415111:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 415112:
                num = new int[] { 1, 1, 0, 0, 1 };
                break;
            case 415120:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 415121:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 415122:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 415130:
                num = new int[] { 2, 1, 0, 0, 1 };
                break;
            case 415131:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 415132:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 415200:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 415201:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 415202:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 415300:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 415301:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 415302:
                num = new int[] { 2, 0, 0, -2, 0 };
                break;
            // A code of 41613200 gives 416132, (-1, 2, 0, 0, 1). 416110 and 416111 assign zeros.
            case 416000:
                num = new int[] { 2, 0, -2, 0, 0 };
                break;
            case 416001:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 416002:
                num = new int[] { 2, 0, 1, 0, 0 };
                break;
            case 416010:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 416011:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 416012:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 416020:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 416021:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 416022:
                num = new int[] { 1, -1, 0, 0, 0 };
                break;
            case 416100:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 416101:
                num = new int[] { 2, 0, 0, 0, 2 };
                break;
            case 416102:
                num = new int[] { 1, 0, 0, 0, 1 };
                break;
            case 416110:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 416111:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 416112:
                num = new int[] { 1, 0, 0, 0, 1 };
                break;
            case 416120:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 416121:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 416122:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 416130:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 416131:
                num = new int[] { 2, -1, 0, 0, 0 };
                break;
            case 416132:
                num = new int[] { -1, 2, 0, 0, 1 };
                break;
            case 416200:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 416201:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 416202:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 416300:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            // 417200 and 417201 carry the same vector (1, 0, -2, 0, 2), so codes 41720000 to
            // 41720199 all have one effect.
            case 417000:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 417001:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 417002:
                num = new int[] { 2, 1, 0, 0, 0 };
                break;
            case 417010:
                num = new int[] { 1, 2, 0, 0, 0 };
                break;
            case 417011:
                num = new int[] { 2, 0, 0, 1, 0 };
                break;
            case 417012:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 417020:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 417021:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 417022:
                num = new int[] { 1, 1, 1, 0, 0 };
                break;
            case 417100:
                num = new int[] { 1, 0, 0, 0, 1 };
                break;
            case 417101:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 417102:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 417110:
                num = new int[] { -1, -2, 0, 0, 0 };
                break;
            case 417111:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 417112:
                num = new int[] { 1, 0, 0, 0, 1 };
                break;
            case 417120:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 417121:
                num = new int[] { 0, -2, 0, 0, 0 };
                break;
            case 417122:
                num = new int[] { 0, 2, 0, 0, 0 };
                break;
            case 417130:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 417131:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 417132:
                num = new int[] { 2, 0, 0, 0, 2 };
                break;
            case 417200:
                num = new int[] { 1, 0, -2, 0, 2 };
                break;
            case 417201:
                num = new int[] { 1, 0, -2, 0, 2 };
                break;
            case 417202:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 417210:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 417211:
                num = new int[] { -1, 1, 1, 0, 0 };
                break;
            case 417212:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 417300:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            // 418000 adds 3 to the first value, and no other flag in the 418 group uses 3. A code
            // of 41800042 reaches it.
            case 418000:
                num = new int[] { 3, 0, -1, 0, 0 };
                break;
            case 418001:
                num = new int[] { 2, 1, 0, 0, 0 };
                break;
            case 418002:
                num = new int[] { -1, 1, 0, 1, 0 };
                break;
            case 418010:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 418011:
                num = new int[] { 0, 1, 1, 0, 0 };
                break;
            case 418012:
                num = new int[] { 2, 1, 1, 0, 0 };
                break;
            case 418020:
                num = new int[] { -2, 2, 0, 1, 0 };
                break;
            case 418021:
                num = new int[] { -2, -2, 0, 0, 0 };
                break;
            case 418022:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 418100:
                num = new int[] { -1, -2, 0, 0, 0 };
                break;
            case 418101:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 418102:
                num = new int[] { 2, 0, 0, 0, 1 };
                break;
            case 418110:
                num = new int[] { -1, -2, 0, 0, 0 };
                break;
            case 418111:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 418112:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 418120:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 418121:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 418122:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 418130:
                num = new int[] { 0, -2, 0, 0, 0 };
                break;
            case 418131:
                num = new int[] { -1, 2, 0, 0, 0 };
                break;
            case 418132:
                num = new int[] { 2, -2, 0, 0, 0 };
                break;
            case 418200:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 418201:
                num = new int[] { -1, 1, 1, 0, 0 };
                break;
            case 418202:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 418300:
                num = new int[] { -1, 1, 1, 1, 0 };
                break;
            // Codes 41900000 to 41999999 match no case. A code of 42022100 gives 420221, (2, 0,
            // -2, 0, 2).
            case 420000:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 420001:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 420002:
                num = new int[] { 2, 1, 0, 0, 0 };
                break;
            case 420010:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 420011:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 420012:
                num = new int[] { 1, -1, 0, 0, 0 };
                break;
            case 420020:
                num = new int[] { 2, 0, 1, 0, 0 };
                break;
            case 420021:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 420022:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 420100:
                num = new int[] { 1, -1, 0, 0, 0 };
                break;
            case 420101:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 420102:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 420200:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 420201:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 420202:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 420210:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 420211:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 420212:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 420220:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 420221:
                num = new int[] { 2, 0, -2, 0, 2 };
                break;
            case 420222:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 420230:
                num = new int[] { 1, 0, 1, 0, 1 };
                break;
            case 420231:
                num = new int[] { 0, 0, 2, 0, 0 };
                break;
            case 420232:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 420300:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            // A code of 42124000 gives 421240, which lowers the third value by 2 and raises the
            // fifth by 1.
            case 421000:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 421001:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 421002:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 421010:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 421011:
                num = new int[] { 2, 0, 2, 0, 0 };
                break;
            case 421012:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 421020:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 421021:
                num = new int[] { 2, 0, 1, 0, 0 };
                break;
            case 421022:
                num = new int[] { -1, -1, 0, -1, 0 };
                break;
            case 421100:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 421101:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 421102:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 421200:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 421201:
                num = new int[] { 0, 0, -1, 0, 1 };
                break;
            case 421202:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 421210:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 421211:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 421212:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 421220:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 421221:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 421222:
                num = new int[] { 2, 0, -1, 0, 1 };
                break;
            case 421230:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 421231:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 421232:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 421240:
                num = new int[] { 0, 0, -2, 0, 1 };
                break;
            case 421241:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 421242:
                num = new int[] { 0, 0, 2, 0, 0 };
                break;
            case 421300:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            // 422241 and 422242 differ only in the first value, 0 versus 2. Both apply -2 to the
            // third value and +2 to the fifth.
            case 422000:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 422001:
                num = new int[] { 1, 0, 1, 1, 0 };
                break;
            case 422002:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 422010:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 422011:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 422012:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 422020:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 422021:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 422022:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 422030:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 422031:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 422032:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 422040:
                num = new int[] { 1, 0, 1, 1, 0 };
                break;
            case 422041:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 422042:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 422100:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 422101:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 422102:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 422200:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 422201:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 422202:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 422210:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 422211:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 422212:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 422220:
                num = new int[] { -2, 0, 0, 0, 0 };
                break;
            case 422221:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 422222:
                num = new int[] { 0, 0, 2, 0, 0 };
                break;
            case 422230:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 422231:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 422232:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 422240:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 422241:
                num = new int[] { 0, 0, -2, 0, 2 };
                break;
            case 422242:
                num = new int[] { 2, 0, -2, 0, 2 };
                break;
            case 422300:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 422301:
                num = new int[] { 0, -1, 0, -1, 0 };
                break;
            case 422302:
                num = new int[] { 1, 0, -1, -1, 0 };
                break;
            // 423200 to 423202 add 1 to the first and third values, 423210 to 423222 add 1 to the
            // third, and 423230 to 423242 add 2 to the third. A code of 42323100 therefore gives
            // (0, 0, 2, 0, 0).
            case 423000:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 423001:
                num = new int[] { -2, 0, 0, 0, 0 };
                break;
            case 423002:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 423010:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 423011:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 423012:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 423020:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 423021:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 423022:
                num = new int[] { -2, 0, 1, 0, 0 };
                break;
            case 423100:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 423101:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 423102:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 423200:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 423201:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 423202:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 423210:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 423211:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 423212:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 423220:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 423221:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 423222:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 423230:
                num = new int[] { 0, 0, 2, 0, 0 };
                break;
            case 423231:
                num = new int[] { 0, 0, 2, 0, 0 };
                break;
            case 423232:
                num = new int[] { 0, 0, 2, 0, 0 };
                break;
            case 423240:
                num = new int[] { 0, 0, 2, 0, 0 };
                break;
            case 423241:
                num = new int[] { 0, 0, 2, 0, 0 };
                break;
            case 423242:
                num = new int[] { 0, 0, 2, 0, 0 };
                break;
            case 423300:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            // This group lists 424000, 424100 and 424300. A code of 42420000 gives 424200, which
            // has no case, so nothing changes.
            case 424000:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 424100:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 424300:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            // A code of 42520200 gives 425202, (0, 0, -2, 0, 2). 425232 assigns zeros.
            case 425000:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 425001:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 425002:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 425010:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 425011:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 425012:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 425020:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 425021:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 425022:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 425100:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 425101:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 425102:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 425200:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 425201:
                num = new int[] { 0, 0, -1, 0, 1 };
                break;
            case 425202:
                num = new int[] { 0, 0, -2, 0, 2 };
                break;
            case 425210:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 425211:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 425212:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 425220:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 425221:
                num = new int[] { 0, 0, -1, 0, 0 };
                break;
            case 425222:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 425230:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 425231:
                num = new int[] { 2, 0, 0, 0, 1 };
                break;
            case 425232:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 425240:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 425241:
                num = new int[] { 0, 0, 2, 0, 0 };
                break;
            case 425242:
                num = new int[] { 0, 0, -2, 0, 2 };
                break;
            case 425300:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 425301:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 425302:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            // A code of 42623100 gives 426231, (-1, 0, 2, 0, 0). 426202 assigns zeros.
            case 426000:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 426001:
                num = new int[] { -2, 0, 0, 0, 0 };
                break;
            case 426002:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 426010:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 426011:
                num = new int[] { -1, 0, 1, -1, 0 };
                break;
            case 426012:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 426020:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 426021:
                num = new int[] { -1, 0, 1, 1, 0 };
                break;
            case 426022:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 426100:
                num = new int[] { -1, -2, 0, 0, 0 };
                break;
            case 426101:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 426102:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 426200:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 426201:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 426202:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 426210:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 426211:
                num = new int[] { 0, 0, -1, 0, 0 };
                break;
            case 426212:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 426220:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 426221:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 426222:
                num = new int[] { 1, 0, -2, 0, 1 };
                break;
            case 426230:
                num = new int[] { 1, 0, -1, 1, 0 };
                break;
            case 426231:
                num = new int[] { -1, 0, 2, 0, 0 };
                break;
            case 426232:
                num = new int[] { 1, 0, -2, 0, 1 };
                break;
            case 426300:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 426301:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 426302:
                num = new int[] { 1, 0, -1, -1, 0 };
                break;
            // 427200 and 427231 share (2, 0, -2, 0, 2). A code of 42723150 reaches the second.
            case 427000:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 427001:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 427002:
                num = new int[] { -1, -1, 1, 0, 0 };
                break;
            case 427010:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 427011:
                num = new int[] { 1, 0, 1, 1, 0 };
                break;
            case 427012:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 427020:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 427021:
                num = new int[] { 1, 0, 2, 0, 0 };
                break;
            case 427022:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 427100:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 427101:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 427102:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 427200:
                num = new int[] { 2, 0, -2, 0, 2 };
                break;
            case 427201:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 427202:
                num = new int[] { 1, 0, -1, 0, 2 };
                break;
            case 427210:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 427211:
                num = new int[] { -1, 0, 2, 0, 0 };
                break;
            case 427212:
                num = new int[] { 1, 0, -1, 0, 1 };
                break;
            case 427220:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 427221:
                num = new int[] { 1, 0, -2, 0, 1 };
                break;
            case 427222:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 427230:
                num = new int[] { -1, 0, 2, 0, 0 };
                break;
            case 427231:
                num = new int[] { 2, 0, -2, 0, 2 };
                break;
            case 427232:
                num = new int[] { 1, 0, -1, 1, 0 };
                break;
            case 427300:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 427301:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 427302:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            // A code of 42830000 gives 428300, which applies -1 to the first value and +1 to the
            // third and fourth.
            case 428000:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 428001:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 428002:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 428010:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 428011:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 428012:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 428020:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 428021:
                num = new int[] { 1, -1, -1, 0, 0 };
                break;
            case 428022:
                num = new int[] { -2, 0, 2, 0, 0 };
                break;
            case 428100:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 428101:
                num = new int[] { -2, -1, 0, 0, 0 };
                break;
            case 428102:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 428200:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 428201:
                num = new int[] { 2, 0, -2, 0, 2 };
                break;
            case 428202:
                num = new int[] { -1, 0, 2, 0, 0 };
                break;
            case 428210:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 428211:
                num = new int[] { 0, 0, -1, 0, 0 };
                break;
            case 428212:
                num = new int[] { 0, 0, -2, 0, 1 };
                break;
            case 428220:
                num = new int[] { 1, 0, -2, 0, 2 };
                break;
            case 428221:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 428222:
                num = new int[] { 0, 0, -1, 0, 2 };
                break;
            case 428230:
                num = new int[] { -1, 0, 2, 0, 0 };
                break;
            case 428231:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 428232:
                num = new int[] { 0, 0, -2, 0, 2 };
                break;
            case 428300:
                num = new int[] { -1, 0, 1, 1, 0 };
                break;
            // Codes 42900000 to 42999999 have no cases and give zeros. Here a code of 43030200
            // gives 430302, (1, 0, 0, -2, 2).
            case 430000:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 430001:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 430002:
                num = new int[] { 1, -1, 0, 0, 0 };
                break;
            case 430010:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 430011:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 430012:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 430020:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 430021:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 430022:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 430100:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 430101:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 430102:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 430200:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 430201:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 430202:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 430300:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 430301:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 430302:
                num = new int[] { 1, 0, 0, -2, 2 };
                break;
            case 430310:
                num = new int[] { -1, 0, 0, -2, 0 };
                break;
            case 430311:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 430312:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 430320:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 430321:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 430322:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 430330:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 430331:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 430332:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 430340:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 430341:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 430342:
                num = new int[] { 0, 0, 0, -2, 0 };
                break;
            // A code of 43100200 gives 431002, which lowers each of the first three values by 1.
            case 431000:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 431001:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 431002:
                num = new int[] { -1, -1, -1, 0, 0 };
                break;
            case 431010:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 431011:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 431012:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 431020:
                num = new int[] { 2, 0, -1, 0, 0 };
                break;
            case 431021:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 431022:
                num = new int[] { 1, 0, -1, 1, 0 };
                break;
            case 431100:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 431101:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 431102:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 431200:
                num = new int[] { 0, 0, -1, 0, 0 };
                break;
            case 431201:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 431202:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 431300:
                num = new int[] { -1, 0, 0, -1, 0 };
                break;
            case 431301:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 431302:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 431310:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 431311:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 431312:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 431320:
                num = new int[] { 0, 0, 0, -1, 0 };
                break;
            case 431321:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 431322:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 431330:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 431331:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 431332:
                num = new int[] { 0, 0, 0, -2, 0 };
                break;
            // 432300 gives (2, 0, 0, -2, 2), while the next flag, 432301, assigns all zeros.
            case 432000:
                num = new int[] { 2, 0, -1, -1, 0 };
                break;
            case 432001:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 432002:
                num = new int[] { -2, 0, 0, 1, 0 };
                break;
            case 432010:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 432011:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 432012:
                num = new int[] { -2, 0, 0, 1, 0 };
                break;
            case 432020:
                num = new int[] { 0, 1, 0, -1, 0 };
                break;
            case 432021:
                num = new int[] { -1, 0, 0, 2, 0 };
                break;
            case 432022:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 432100:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 432101:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 432102:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 432200:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 432201:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 432202:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 432300:
                num = new int[] { 2, 0, 0, -2, 2 };
                break;
            case 432301:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 432302:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 432310:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 432311:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 432312:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 432320:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 432321:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 432322:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 432330:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 432331:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 432332:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 432340:
                num = new int[] { -1, 0, 0, 2, 0 };
                break;
            case 432341:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 432342:
                num = new int[] { 0, -1, 0, -1, 0 };
                break;
            // A code of 43334200 gives 433342, which adds 3 to the fourth value and subtracts 1
            // from the first.
            case 433000:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 433001:
                num = new int[] { -2, 0, 0, 0, 0 };
                break;
            case 433002:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 433010:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 433011:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 433012:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 433020:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 433021:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 433022:
                num = new int[] { -1, 0, 0, 2, 0 };
                break;
            case 433100:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 433101:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 433102:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 433200:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 433201:
                num = new int[] { 0, 0, -1, 0, 0 };
                break;
            case 433202:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 433300:
                num = new int[] { -1, 0, 0, -1, 0 };
                break;
            case 433301:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 433302:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 433310:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 433311:
                num = new int[] { -1, 0, 0, 2, 0 };
                break;
            case 433312:
                num = new int[] { 0, 0, 0, -1, 0 };
                break;
            case 433320:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 433321:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 433322:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 433330:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 433331:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 433332:
                num = new int[] { -1, 0, 0, 2, 0 };
                break;
            case 433340:
                num = new int[] { 2, 0, 0, -2, 1 };
                break;
            case 433341:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 433342:
                num = new int[] { -1, 0, 0, 3, 0 };
                break;
            // Three flags: 434000 changes nothing, 434100 adds 1 to the second value and 434200
            // adds 1 to the third. 434300 has no case.
            case 434000:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 434100:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 434200:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            // A code of 43533100 gives 435331, (1, 0, 0, -1, 2).
            case 435000:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 435001:
                num = new int[] { 1, 0, -1, -1, 0 };
                break;
            case 435002:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 435010:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 435011:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 435012:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 435020:
                num = new int[] { 0, 1, 0, 0, 0 };
                break;
            case 435021:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 435022:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 435100:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 435101:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 435102:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 435200:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 435201:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 435202:
                num = new int[] { 0, 0, -1, 0, 0 };
                break;
            case 435300:
                num = new int[] { -1, 0, 0, -1, 0 };
                break;
            case 435301:
                num = new int[] { 2, 0, 0, -1, 1 };
                break;
            case 435302:
                num = new int[] { -1, 0, 0, -2, 0 };
                break;
            case 435310:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 435311:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 435312:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 435320:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 435321:
                num = new int[] { 0, 0, 0, -1, 0 };
                break;
            case 435322:
                num = new int[] { 2, 0, 0, -2, 2 };
                break;
            case 435330:
                num = new int[] { 0, 0, 0, 2, 0 };
                break;
            case 435331:
                num = new int[] { 1, 0, 0, -1, 2 };
                break;
            case 435332:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            // A code of 43601200 gives 436012, which adds 1 to each of the first four values.
            case 436000:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 436001:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 436002:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 436010:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 436011:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 436012:
                num = new int[] { 1, 1, 1, 1, 0 };
                break;
            case 436020:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 436021:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 436022:
                num = new int[] { 0, 1, 1, 0, 0 };
                break;
            case 436100:
                num = new int[] { -2, 0, 0, 0, 0 };
                break;
            case 436101:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 436102:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 436200:
                num = new int[] { 0, 0, -2, 0, 0 };
                break;
            case 436201:
                num = new int[] { 1, 0, 1, 0, 0 };
                break;
            case 436202:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 436300:
                num = new int[] { -1, 0, 0, -1, 0 };
                break;
            case 436301:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 436302:
                num = new int[] { 2, 0, 0, -2, 2 };
                break;
            case 436310:
                num = new int[] { 2, 0, 0, -2, 1 };
                break;
            case 436311:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 436312:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 436320:
                num = new int[] { -1, 0, 0, -2, 0 };
                break;
            case 436321:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 436322:
                num = new int[] { 2, 0, 0, -2, 2 };
                break;
            case 436330:
                num = new int[] { 2, 0, 0, -2, 2 };
                break;
            case 436331:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 436332:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 436340:
                num = new int[] { 2, 0, 0, -2, 2 };
                break;
            case 436341:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 436342:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            // 437300 gives (-2, 0, 0, -1, 3), the only vector in the 437 group with a fifth value
            // of 3.
            case 437000:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 437001:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 437002:
                num = new int[] { 2, 0, -1, -1, 0 };
                break;
            case 437010:
                num = new int[] { 0, 0, 0, 0, 0 };
                break;
            case 437011:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 437012:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 437020:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 437021:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 437022:
                num = new int[] { 0, 0, 1, 1, 0 };
                break;
            case 437100:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 437101:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 437102:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 437200:
                num = new int[] { 0, 0, 1, 0, 0 };
                break;
            case 437201:
                num = new int[] { 0, 0, -1, 0, 0 };
                break;
            case 437202:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 437300:
                num = new int[] { -2, 0, 0, -1, 3 };
                break;
            case 437301:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 437302:
                num = new int[] { 2, 0, 0, -2, 2 };
                break;
            case 437310:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 437311:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 437312:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 437320:
                num = new int[] { 2, 0, 0, -2, 2 };
                break;
            case 437321:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 437322:
                num = new int[] { 2, 0, 0, 0, 0 };
                break;
            case 437330:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            case 437331:
                num = new int[] { 1, 0, 0, 2, 0 };
                break;
            case 437332:
                num = new int[] { 1, 0, 0, -1, 1 };
                break;
            case 437340:
                num = new int[] { 0, 0, 0, -1, 0 };
                break;
            case 437341:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 437342:
                num = new int[] { -1, 0, 0, 0, 0 };
                break;
            // 438320 also sets the fifth value to 3. 438332 is the highest flag listed, so any
            // code from 43833300 upward gives zero deltas.
            case 438000:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 438001:
                num = new int[] { -1, 0, 1, 0, 0 };
                break;
            case 438002:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 438010:
                num = new int[] { -1, 0, 0, -1, 0 };
                break;
            case 438011:
                num = new int[] { 1, 1, 0, 0, 0 };
                break;
            case 438012:
                num = new int[] { 0, -1, 0, 0, 0 };
                break;
            case 438020:
                num = new int[] { 2, 0, 0, -1, 0 };
                break;
            case 438021:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 438022:
                num = new int[] { -2, 0, 0, 2, 0 };
                break;
            case 438100:
                num = new int[] { -2, -2, 0, 0, 0 };
                break;
            case 438101:
                num = new int[] { 2, 1, 0, 0, 0 };
                break;
            case 438102:
                num = new int[] { -1, -1, 0, 0, 0 };
                break;
            case 438200:
                num = new int[] { -2, 0, 2, 0, 0 };
                break;
            case 438201:
                num = new int[] { 1, 0, -1, 0, 0 };
                break;
            case 438202:
                num = new int[] { 1, 0, -1, -1, 0 };
                break;
            case 438300:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 438301:
                num = new int[] { -2, 0, 0, -2, 0 };
                break;
            case 438302:
                num = new int[] { -1, 0, 0, 1, 0 };
                break;
            case 438310:
                num = new int[] { 1, 0, 0, 0, 0 };
                break;
            case 438311:
                num = new int[] { 1, 0, 0, -1, 0 };
                break;
            case 438312:
                num = new int[] { 0, 0, 0, 1, 0 };
                break;
            case 438320:
                num = new int[] { 2, 0, 0, -2, 3 };
                break;
            case 438321:
                num = new int[] { 1, 0, 0, 1, 0 };
                break;
            case 438322:
                num = new int[] { -2, 0, 0, -1, 0 };
                break;
            case 438330:
                num = new int[] { 0, 0, 0, -2, 0 };
                break;
            case 438331:
                num = new int[] { -2, 0, 0, 2, 0 };
                break;
            case 438332:
                num = new int[] { 0, 0, 0, -2, 0 };
                break;
        }
        // Every path through the switch ends here with exactly five values, passed in array order
        // to FlowManager.ChangeStats.
        FlowManager.current.ChangeStats(num[0], num[1], num[2], num[3], num[4]);
    }

    /// <summary>
    /// Resolves each code by its decimal string through LanguageManager2, keeping the input order.
    /// An empty input gives an empty array, and the result always has the same length as the input.
    /// </summary>
    public string[] codeToString(int[] codes)
    {
        string[] texts = new string[codes.Length];
        for (int i = 0; i < codes.Length; i++)
        {
            texts[i] = LanguageManager2.Instance.getText(codes[i].ToString());
        }

        return texts;
    }
    /// <summary>
    /// Single-code form, used for states that queue exactly one line.
    /// </summary>
    public string codeToString(int code)
    {
        return LanguageManager2.Instance.getText(code.ToString());
    }

    /// <summary>
    /// Picks the next question for the current character and shows it. The character's enum value
    /// indexes both questionNum and currentEventText.conversation, and order must be a valid index
    /// in that character's list.
    /// </summary>
    public void DecideDialogue()
    {
        int index = (int)FlowManager.current.currentCharacter;
        int order = FlowManager.current.questionNum[index];
        // currentDialogue is assigned before DecideText runs, because the Question state reads
        // currentDialogue.question there.
        currentDialogue = currentEventText.conversation[index][order];

        // The counter is read first and incremented after, so a counter starting at 0 shows entry
        // 0 now and entry 1 on the next call.
        FlowManager.current.questionNum[index]++;

        DecideText();
    }

    /// <summary>
    /// Shows the line at textIndex. Callers must have put at least textIndex + 1 entries in
    /// textList first, or Initiate's read throws.
    /// </summary>
    public void Run()
    {
        Initiate();
        ShowText();
    }

    /// <summary>
    /// Prepares the box for the next line: it blanks it, lets it receive pointer raycasts, and
    /// takes the line at textIndex while advancing the index.
    /// </summary>
    void Initiate()
    {
        currentText.text = string.Empty;
        // showNextText switches raycasts off when the queue ends and Delay toggles them, so each
        // new line turns them back on.
        currentText.raycastTarget = true;
        content = textList[textIndex];
        textIndex++;
    }
    /// <summary>
    /// Starts revealing content in the current box. Content must be non-empty, since its first
    /// character is read.
    /// </summary>
    void ShowText()
    {
        isShowing = true;
        // A line starting with $ carries an image command. Characters 1 to 4 form the number
        // passed to ModifyImage, and the first six characters are removed before display. For
        // example, "$1203 Hi" calls ModifyImage("1203") and shows "Hi".
        if (content[0] == '$')
        {
            string imageNumber = content[1].ToString() + content[2].ToString() + content[3].ToString() + content[4].ToString();
            ModifyImage(imageNumber);
            // Removes the $, the four digits and one further character. A command line must
            // therefore be at least six characters long.
            content = content.Substring(6);
        }
        currentText.text = content;

        // The effect slot matches the box slot: textEffect[0] for the tutorial box and
        // textEffect[1] otherwise.
        if (currentText == textBox[0])
        {
            textEffect[0].Play(true);
        }
        else
        {
            textEffect[1].Play(true);
        }
    }
    /// <summary>
    /// Ends the showing phase and reveals the arrow. Once isShowing is false, the next ShowNextText
    /// moves on instead of completing the line.
    /// </summary>
    public void EndShowText()
    {
        isShowing = false;
        ArrowActive(true);
    }

    /// <summary>
    /// Guards showNextText. While one run is between its start and its last line, new runs find it
    /// false and end at once, so repeated input within that frame has no effect.
    /// </summary>
    bool firstTouch = true;
    /// <summary>
    /// Handles one advance request after a one-frame wait. It completes a line still being
    /// revealed, ends the queue, or shows the next line, then re-opens the guard.
    /// </summary>
    IEnumerator showNextText()
    {
        if (firstTouch)
        {
            firstTouch = false;
            // The decision is made one frame after the call. Requests arriving during that frame
            // are dropped by the firstTouch check.
            yield return null;
            // If the line is still being revealed, this press only completes it and shows the
            // arrow. textIndex is unchanged, so the next press moves on.
            if (isShowing)
            {
                ShowStringExptCmd();
                ArrowActive(true);
            }
            else if (textIndex >= textList.Count)
            {
                // Queue exhausted. Raycasts are disabled so the box stops taking clicks until a
                // new line runs Initiate.
                currentText.raycastTarget = false;
                // For ContinueConversation, InitializeFlowData and SkipWeek0 the last line stays
                // visible. Every other state blanks the box.
                if (FlowManager.current.currentState != FlowState.ContinueConversation
                    && FlowManager.current.currentState != FlowState.InitializeFlowData
                    && FlowManager.current.currentState != FlowState.SkipWeek0)
                {
                    currentText.text = string.Empty;
                }
                // The queue is emptied and textIndex reset before GoToNextState, so lines queued
                // while the next state starts are read from index 0.
                textIndex = 0;
                textList.Clear();
                ArrowActive(false);
                FlowManager.current.GoToNextState();
            }
            else
            {
                // More lines remain, so the arrow is hidden and the next line is shown. Run's
                // Initiate reloads content from the same slot and advances textIndex.
                ArrowActive(false);
                content = textList[textIndex];
                Run();
            }
            // Re-opened at the end of every branch, after GoToNextState has returned in the
            // queue-end case.
            firstTouch = true;
        }
    }

    /// <summary>
    /// Entry point for advancing text. The work runs as a coroutine because showNextText waits a
    /// frame before deciding.
    /// </summary>
    public void ShowNextText()
    {
        StartCoroutine(showNextText());
    }

    /// <summary>
    /// Finishes the current line at once. It ends the showing phase, completes the matching effect
    /// and briefly blocks clicks on the text.
    /// </summary>
    void ShowStringExptCmd()
    {
        isShowing = false;
        if (currentText == textBox[0])
        {
            textEffect[0].Complete();
        }
        else
        {
            textEffect[1].Complete();
        }
        // Started last, after the effect is completed, so the quarter-second block begins only
        // once the full line is visible.
        StartCoroutine(Delay());
    }

    /// <summary>
    /// Turns off raycasts on the current box for 0.25 seconds, then turns them back on. Clicks on
    /// the text in that window are not delivered to it.
    /// </summary>
    IEnumerator Delay()
    {
        currentText.raycastTarget = false;
        yield return new WaitForSeconds(0.25f);
        currentText.raycastTarget = true;
    }

    /// <summary>
    /// Shows or hides the arrow belonging to the current box, using the same slot rule as the text
    /// effects.
    /// </summary>
    public void ArrowActive(bool active)
    {
        if (currentText == textBox[0])
        {
            arrow[0].SetActive(active);
        }
        else
        {
            arrow[1].SetActive(active);
        }
    }

    /// <summary>
    /// Reduces the four-character image number to its last two digits and passes them to
    /// FlowManager.ChangeFace. For example, "1203" gives 1203 % 100 = 3.
    /// </summary>
    void ModifyImage(string value)
    {
        int flag;
        // If the text does not parse, TryParse leaves flag at 0, so ChangeFace(0) is called.
        int.TryParse(value, out flag);
        // Only the last two decimal digits reach ChangeFace, so "0703" and "1203" both give 3.
        flag %= 100;
        FlowManager.current.ChangeFace(flag);
    }
}
