/// <summary>
/// Command sequences that several jobs start from: the login, entering a room and the deal of a
/// consistent hand (user 101 "A" is the tester, 202 "B" the opponent).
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

    /// <summary>"a,b" as the JSON array items "a","b".</summary>
    public static string Ids(string ids) => ids == "" ? "" : "\"" + ids.Replace(",", "\",\"") + "\"";

    public static string[] Join(params string[][] parts)
    {
        var all = new System.Collections.Generic.List<string>();
        foreach (string[] p in parts) all.AddRange(p);
        return all.ToArray();
    }
}
