/// <summary>
/// Command sequences that several jobs start from: the login, entering a room and the deal of a
/// consistent hand (user 101 "A" is the tester, 202 "B" the opponent), and the server's messages of
/// a bet and of a game's result.
/// </summary>
public static class Flows
{
    public const string LoginReply = "server responseSocketLogin {\"n_id\":101,\"str_userid\":\"tester\",\"str_nickname\":\"A\",\"n_level\":1,\"n_star_level\":1,\"n_sex\":0,\"n_win\":3,\"n_lose\":2,\"n_coffers\":0,\"n_money\":50000,\"n_reward\":700,\"f_key_gauge\":0,\"f_star_gauge\":0,\"f_bell_gauge\":0,\"n_avata\":1,\"n_bell_count\":0,\"b_is_take_key\":0,\"array_level_data\":[{\"level\":1,\"next_exp\":100},{\"level\":2,\"next_exp\":300}]}";

    public static readonly string[] Login = { "wait 0.5", LoginReply, "wait 2" };

    public static readonly string[] MakeRoom =
    {
        "click /Canvas/Lobby/ButtonRoomMake",
        "click /Canvas/Lobby/PopupRoomMake(Clone)/Button100",
        "click /Canvas/Lobby/PopupRoomMake(Clone)/ButtonMake",
        "server responseCreateRoom {\"uuid\":\"r1\",\"stakes\":100,\"admission_game_money\":10000,\"name\":\"room\",\"room_type\":1}",
        "wait 2",
    };

    /// <summary>From the lobby: the safe opened with the password 1234.</summary>
    public static readonly string[] OpenSafe =
    {
        "click /Canvas/Lobby/ButtonSafe",
        "type /Canvas/Lobby/PopupSafePW(Clone)/InputPW 1234",
        "click /Canvas/Lobby/PopupSafePW(Clone)/ButtonYes",
        "server responseConnectCoffer {\"mem_conn_coffer\":true,\"mem_coffers\":5000,\"mem_money\":123456}",
        "wait 0.1",
    };

    public const string OpponentJoins = "server ntJoinRoom {\"str_uuid\":\"r1\",\"str_name\":\"room\",\"n_room_type\":1,\"n_stakes\":100,\"n_state\":0,\"n_admission_game_money\":10000,\"n_mission_data\":0,\"n_mission_multiple\":1,\"array_floor_cards\":[],\"array_floor_bonus_cards\":[],\"array_floor_chong_tong_cards\":[],\"userList\":[{\"n_id\":101,\"n_level\":1,\"str_user_id\":\"tester\",\"str_nickname\":\"A\",\"n_avata\":1,\"n_star_level\":1,\"n_state\":0,\"f_star_gauge\":0,\"n_money\":50000,\"b_is_first\":false,\"str_select_card_id\":\"\",\"array_holding_cards\":[]},{\"n_id\":202,\"n_level\":1,\"str_user_id\":\"b\",\"str_nickname\":\"B\",\"n_avata\":2,\"n_star_level\":1,\"n_state\":0,\"f_star_gauge\":0,\"n_money\":40000,\"b_is_first\":false,\"str_select_card_id\":\"\",\"array_holding_cards\":[]}]}";

    public const string NewCardInfo = "server ntNewCardInfo {\"n_mission_data\":3,\"n_mission_multiple\":2,\"array_floor_cards\":[\"1_100\",\"2_5\",\"3_1\",\"4_10\",\"5_5\",\"6_1\",\"7_10\",\"8_1\"],\"array_floor_bonus_cards\":[],\"array_floor_chong_tong_cards\":[],\"n_nagari_count\":0,\"array_users\":[{\"n_id\":101,\"b_is_first\":true,\"str_select_card_id\":\"11_100\",\"array_holding_cards\":[\"3_100\",\"9_10\",\"10_5\",\"11_100\",\"12_10\",\"1_5\",\"2_1\",\"4_5\",\"6_10\",\"8_10\"]},{\"n_id\":202,\"b_is_first\":false,\"str_select_card_id\":\"2_10\",\"array_holding_cards\":[\"5_10\",\"7_5\",\"9_5\",\"10_10\",\"11_2\",\"12_5\",\"1_1\",\"2_10\",\"3_5\",\"4_1\"]}]}";

    public static readonly string[] EnterRoom = Join(Login, MakeRoom, new[] { OpponentJoins, "wait 0.5" });

    /// <summary>Logged in, in a room with B, the hand dealt and A to move.</summary>
    public static readonly string[] Dealt = Join(EnterRoom, new[]
    {
        NewCardInfo,
        "wait 1",
        "click /Canvas/Game/ObjFirstTurn(Clone)/Card2/Select",
        "server ntFirstSelect {\"n_id\":101,\"b_is_start_play\":false}",
        "server ntFirstSelect {\"n_id\":202,\"b_is_start_play\":true}",
        "wait 6.5",
    });

    /// <summary>ntCardBet: the player bets the cards "a,b"; bet type 1 plays one card.</summary>
    public static string Bet(int id, string cards, int type = 1) =>
        $$"""server ntCardBet {"mem_id":{{id}},"bet_type":{{type}},"card_id_array":[{{Ids(cards)}}]}""";

    /// <summary>ntCardBetResult of a bet: the flipped and taken cards, the scores and the counters.</summary>
    public static string BetResult(int id, string flipped, string taken, string takeTypes = "", string bonus = "", int score = 0, int other = 0,
        int goCount = 0, int stiff = 0, int bombs = 0, int shakes = 0, long money = 0, string winTypes = "") =>
        $$"""server ntCardBetResult {"mem_id":{{id}},"take_type_array":[{{takeTypes}}],"flipped_card_id_array":[{{Ids(flipped)}}],"taken_card_id_array":[{{Ids(taken)}}],"bonus_card_id_array":[{{Ids(bonus)}}],"n_score":{{score}},"n_other_score":{{other}},"n_go_count":{{goCount}},"n_stiff_count":{{stiff}},"n_bomb_count":{{bombs}},"n_wave_count":{{shakes}},"n_final_score":{{score}},"big_take_money":{{money}},"array_win_types":[{{winTypes}}],"array_ohter_win_types":[]}""";

    /// <summary>A player of ntGameResult: a score wins (and earns 900 reward), winner money gives grade 1.</summary>
    public static string ResultUser(int id, string nick, int score, long take, long money, long winnerMoney = 0, long jp = 0, bool gameOut = false) =>
        $$"""{"n_id":{{id}},"str_nickname":"{{nick}}","n_score":{{score}},"big_take_money":{{take}},"big_money":{{money}},"n_win":{{(score > 0 ? 1 : 0)}},"n_lose":{{(score > 0 ? 0 : 1)}},"n_reward":{{(score > 0 ? 900 : 0)}},"f_key_gauge":0,"f_star_gauge":0,"f_bell_gauge":0,"n_bell_count":0,"n_star_level":1,"b_is_move_nine_ten":false,"n_take_winner_money":{{winnerMoney}},"n_levelup_jp":{{jp}},"n_winner_grade":{{(winnerMoney > 0 ? 1 : 0)}},"b_is_game_out":{{(gameOut ? "true" : "false")}}}""";

    public static string GameResult(string winTypes, int nagari, string first, string second) =>
        $$"""server ntGameResult {"array_win_types":[{{winTypes}}],"n_nagari_count":{{nagari}},"userList":[{{first}},{{second}}]}""";

    /// <summary>"a,b" as the JSON array items "a","b".</summary>
    public static string Ids(string ids) => ids == "" ? "" : "\"" + ids.Replace(",", "\",\"") + "\"";

    public static string[] Join(params string[][] parts)
    {
        var all = new System.Collections.Generic.List<string>();
        foreach (string[] p in parts) all.AddRange(p);
        return all.ToArray();
    }
}
