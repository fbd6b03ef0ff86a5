/// <summary>
/// Integer-valued enums shared by the game for bet, take and win kinds, server return codes, and
/// room and user states. Several enums reuse the same numbers, so their values can be cast or
/// compared across types. For example, a TakeType or BettingType member equals the BetType member
/// with the same number.
/// </summary>
public enum BetType
{
    basic = 1,
    shake = 2,
    bomb = 3,
    bonus = 4,
    bombback = 5,
    jjok = 6,
    bbuk = 7,
    jabbuk = 8,
    clear = 9,
    daddak = 10,
    top_front = 11,
    top_back = 12,
    misson = 13,
    ninepee = 14,
    score = 15,

    jabbuk_back = 16

}

public enum WinType
{
    gwang = 1,
    /// <summary>
    /// Values after gwang are implicit, so pee is 2 and so on up to threebbuk at 10; nagariwin is
    /// set to 12, which leaves 11 unused.
    /// </summary>
    pee,
    mungdda,
    chongtong,
    gobak,
    mission,
    go,
    shake,
    nagari,
    threebbuk,
    nagariwin = 12
}

/// <summary>
/// Game also compares take_type_array with BetType.jjok, bbuk, daddak and jabbuk_back, so these
/// values follow BetType's numbering.
/// </summary>
public enum TakeType
{
    SpecialDestroyThreeAultAndPush = 3,
    SpecialDestroyAult = 4,
    SweepNight = 9,
    Move9 = 14,
    ThirtyPoint = 15
}

public enum BettingType
{
    /// <summary>
    /// Each value equals a BetType member: 7 is bbuk, 9 is clear and 10 is daddak.
    /// </summary>
    Ppuk = 7,
    Ssuck = 9,
    TkaDak = 10
}

/// <summary>
/// ntWinnerCurrent passes 0 and ntWinnerNext passes 1 to ShowWinWinGame.
/// </summary>
public enum WinWinTurnType
{
    CurrentGame = 0,
    NextGame = 1
}

public enum retCode
{
    SUCCESS = 1,
    /// <summary>
    /// SUCCESS and FAIL_USER_NOT_MONEY are both positive, so a positive code alone does not mean
    /// success.
    /// </summary>
    FAIL_USER_NOT_MONEY = 2,
    FAIL_DB_DATA_EMPTY = -1,
    FAIL_DB_QUERY_EXCUTE = -2,
    FAIL_REMOVE_ALREADY_JOIN_USER = -3,
    FAIL_LOGOUT = -4,
    FAIL_NOT_LOGIN_USER = -5,
    FAIL_JOIN_ROOM = -6,
    FAIL_SHORTAGE_GAME_MONEY = -7,
    FAIL_DIFFERENT_USER_STATE = -8,
    FAIL_SHORTAGE_COFFERS = -9,
    FAIL_SHORTAGE_REWARD = -10,
    FAIL_NOT_SIGN_UP = -11,
    FAIL_NOT_MATCH_COFFER_PASSWORD = -12,
    FAIL_NOT_VALID_VALUE = -13,
    FAIL_NOT_STATE_COFFER = -14,
    FAIL_NOT_ENOUGH_KEY_GAUGE = -15,

    CHECK_SERVER = -1001,
}


public enum roomState
{
    NONE = 0,
    WAIT = 1,
    READY = 2,
    /// <summary>
    /// GAME_PLAY aliases READY, so both are 2, and turning 2 back into a name can give either one;
    /// a switch cannot use both as separate case labels.
    /// </summary>
    GAME_PLAY = READY,
    RESULT = 3
}

public enum userState
{
    NONE = 0,
    LOBBY = 1,
    GAME_PLAY = 2,
    RESULT = 3
}
