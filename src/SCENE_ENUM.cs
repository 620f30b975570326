/// <summary>
/// Named value sets for characters, screen fades, game flow steps, languages, load points, message
/// boxes, sound effects and music.
/// </summary>
public enum Character
{
    Dorothy,
    Alice,
    Gretel,
    Cindy
}

public enum FADE_TYPE
{
    BLACK_IN,
    BLACK_OUT,
    WHITE_IN,
    WHITE_OUT,
    BLINK
}

public enum FlowState
{
    /// <summary>
    /// Values count from 0 in declaration order, so inserting or reordering members shifts the
    /// numbers of all later members.
    /// </summary>
    InitializeFlowData,
    SkipWeek0,
    Tutorial_1,Tutorial_2, Tutorial_3, Tutorial_4, Tutorial_C,
    Monologue,
    GetDreamTime, Question, Response,
    EndConversation_F, EndConversation_N, ContinueConversation,
    EndCounsel_E, EndCounsel_N,
    GoodBye_E, GoodBye_D,
    Result_A, Result_G, Result_C
}

public enum GAME_LANGUAGE
{
    ENGLISH,
    KOREAN,
    CHINESE_CN,
    CHINESE_TW
}

public enum LOAD_TYPE
{
    FIRST_STARTER,
    NEXT_STARTER,
    LOAD_AT_RESULT,
    LOAD_AT_MONOLOGUE
}

public enum MESSAGE_TYPE
{
    EXIT_GAME,
GO_TO_MAIN,
TUTORIAL,
NEW_GAME,
SKIP_TUTORIAL
}

public enum EFFECT
{
    YES
}

public enum BGM
{
    MID_FINISH,
    MAIN_STEP_1
}
