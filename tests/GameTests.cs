/*
 * Drives the client through scripted logins, server messages, clicks, key presses and waits to
 * check the ordinary flow of a room: joining by stake, the first-turn pick and the deal, plain
 * turns of both players, the turn timer, the result, leaving and moving, and practice. Each test
 * starts its own Harness from a ready-made step list of Flows, then asserts on the text each Run
 * returns. That text holds emit lines and shown objects with position, sprite, text or alpha. The
 * helpers After and Part cut that text down to the part under one object, so that an assert cannot
 * match a sprite from another area.
 */
using Xunit;
using static Flows;
using static Harness;

/// <summary>
/// G1-G6, G14, G19, G20: entering a room, the deal and its first-turn pick, plain turns of both
/// players, the turn timer, the result and leaving, moving and practising.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Prefix of every game object path, used to build the click and show steps.
    /// </summary>
    const string Game = "/Canvas/Game/";
    /// <summary>
    /// The first-turn pick object, built under the game canvas when ntNewCardInfo comes.
    /// </summary>
    const string FirstTurn = Game + "ObjFirstTurn(Clone)";

    /// <summary>
    /// Opens the lobby's join popup. G1 then picks the stake and joins from it.
    /// </summary>
    const string JoinByStake = "click /Canvas/Lobby/ButtonRoomJoin";

    // The same deal as Flows.NewCardInfo with a bonus card on the floor: it goes to A, the first player.
    const string BonusDeal = "server ntNewCardInfo {\"n_mission_data\":0,\"n_mission_multiple\":1,\"array_floor_cards\":[\"1_100\",\"2_5\",\"3_1\",\"4_10\",\"5_5\",\"6_1\",\"7_10\",\"8_1\"],\"array_floor_bonus_cards\":[\"13_2\"],\"array_floor_chong_tong_cards\":[],\"n_nagari_count\":0,\"array_users\":[{\"n_id\":101,\"b_is_first\":true,\"str_select_card_id\":\"11_100\",\"array_holding_cards\":[\"3_100\",\"9_10\",\"10_5\",\"11_100\",\"12_10\",\"1_5\",\"2_1\",\"4_5\",\"6_10\",\"8_10\"]},{\"n_id\":202,\"b_is_first\":false,\"str_select_card_id\":\"2_10\",\"array_holding_cards\":[\"5_10\",\"7_5\",\"9_5\",\"10_10\",\"11_2\",\"12_5\",\"1_1\",\"2_10\",\"3_5\",\"4_1\"]}]}";

    // The computer (level 10) joins the room A made; the join carries the deal (A holds B's cards of Flows).
    const string ComputerJoins = "server ntJoinRoom {\"str_uuid\":\"r1\",\"str_name\":\"room\",\"n_room_type\":1,\"n_stakes\":100,\"n_state\":0,\"n_admission_game_money\":10000,\"n_mission_data\":0,\"n_mission_multiple\":1,\"array_floor_cards\":[\"1_100\",\"2_5\",\"3_1\",\"4_10\",\"5_5\",\"6_1\",\"7_10\",\"8_1\"],\"array_floor_bonus_cards\":[],\"array_floor_chong_tong_cards\":[],\"userList\":[{\"n_id\":101,\"n_level\":1,\"str_user_id\":\"tester\",\"str_nickname\":\"A\",\"n_avata\":1,\"n_star_level\":1,\"n_state\":0,\"f_star_gauge\":0,\"n_money\":50000,\"b_is_first\":true,\"str_select_card_id\":\"\",\"array_holding_cards\":[\"5_10\",\"7_5\",\"9_5\",\"10_10\",\"11_2\",\"12_5\",\"1_1\",\"2_10\",\"3_5\",\"4_1\"]},{\"n_id\":202,\"n_level\":10,\"str_user_id\":\"cpu\",\"str_nickname\":\"CPU\",\"n_avata\":2,\"n_star_level\":1,\"n_state\":0,\"f_star_gauge\":0,\"n_money\":0,\"b_is_first\":false,\"str_select_card_id\":\"\",\"array_holding_cards\":[\"3_100\",\"9_10\",\"10_5\",\"11_100\",\"12_10\",\"1_5\",\"2_1\",\"4_5\",\"6_10\",\"8_10\"]}]}";

    /// <summary>
    /// Logs in, makes a room, presses the practice button and lets the computer's join, which
    /// carries the deal, run for 4 seconds.
    /// </summary>
    static readonly string[] Practice = Flows.Join(Flows.Login, Flows.MakeRoom, new[] { "click " + Game + "ButtonPractice", ComputerJoins, "wait 4" });

    // A's first play takes three points with 1_5: the hand ends at once (no go decision).
    static readonly string[] WinningPlay = { "click " + Game + "ObjCard_My/Slot0", Bet(101, "1_5"), BetResult(101, "2_1", "1_5,1_100,2_1,2_5", score: 3, winTypes: "2") };

    /// <summary>
    /// B plays 7_5 on 7_10 and scores 2. The waits let the result and the end of turn finish, so
    /// that A's turn is open again.
    /// </summary>
    static readonly string[] OpponentTurn = { Bet(202, "7_5"), BetResult(202, "9_1", "7_5,7_10", score: 2, other: 1), "wait 3", "server ntEndTurn {}", "wait 1" };

    /// <summary>
    /// Joining by stake, then the opponent arriving in the room and leaving it again.
    /// </summary>
    [Fact]
    public void G1_JoinByStakeShowsTheRoomAndTheOpponentComingAndGoing()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        string join = h.Run(JoinByStake, "click /Canvas/Lobby/PopupRoomJoin(Clone)/Button100", "click /Canvas/Lobby/PopupRoomJoin(Clone)/ButtonJoin");
        // Choosing stake 100 sends a join request with an empty uuid, which means no particular
        // room.
        Assert.Contains("emit requestJoinRoom {\"n_room_type\":1,\"n_stakes\":100,\"str_uuid\":\"\"}", join);

        // Once B has joined, the lobby is hidden, both names and B's money are shown, the arrival
        // message is in the chat, and the practice button is hidden.
        string room = h.Run(Flows.OpponentJoins, "wait 2", "show /Canvas/Lobby", "show " + Game + "UpdaterDisplay", "show " + Game + "TextChat", "show " + Game + "ButtonPractice");
        Assert.Contains("(not shown) /Canvas/Lobby", room);
        Assert.Contains("TextMyID @(-400,-280) text=\"A\"", room);
        Assert.Contains("TextEnemyID @(-400,-179.5) text=\"B\"", room);
        Assert.Contains("TextEnemyMoney @(-400,310) text=\"40,000백만알\"", room);
        Assert.Contains("text=\"※ B님이 방에 입장하셨습니다.\"", room);
        Assert.Contains("(not shown) " + Game + "ButtonPractice", room);

        // When B leaves, the enemy name is cleared and the practice button is shown again.
        string left = h.Run("server ntGameOut {\"n_id\":202,\"b_is_game_out\":true}", "wait 0.5", "show " + Game + "UpdaterDisplay/TextEnemyID", "show " + Game + "TextChat", "show " + Game + "ButtonPractice");
        Assert.Contains("TextEnemyID @(-400,-179.5) text=\"\"", left);
        Assert.Contains("text=\"※ B 님이 방에서 퇴장하셨습니다.\"", left);
        Assert.Contains("ButtonPractice @(0,0) sprite=btn_practice", left);
    }

    [Fact]
    public void G2_NewCardInfoOpensTheFirstTurnPickOrDealsAtOnceAgainstTheComputer()
    {
        // Two separate harnesses run in one test. The using blocks dispose the first before the
        // second starts.
        using (var h = new Harness())
        {
            h.Run(Flows.EnterRoom);
            string pick = h.Run(Flows.NewCardInfo, "wait 1", "show " + FirstTurn, "show " + Game + "ObjCard_My");
            // Against a player, ntNewCardInfo opens the pick with 8 face-down cards to select. The
            // deal does not start yet.
            Assert.Equal(8, Count(pick, "Select @"));
            Assert.Equal(8, Count(pick, "sprite=card_back"));
            Assert.DoesNotContain("emit requestEndTurn", pick);
        }

        using (var h = new Harness())
        {
            h.Run(Practice);
            // In practice, the same message skips the pick. The deal runs at once and A's turn
            // opens.
            string deal = h.Run(Flows.NewCardInfo, "wait 0.5", "show " + FirstTurn, "wait 3", "show " + Game + "ObjCard_My/Slot0", "show " + Game + "TextChat");
            Assert.Contains("(not shown) " + FirstTurn, deal);
            Assert.Contains("emit requestEndTurn {}", deal);
            // The hand now is A's hand of ntNewCardInfo (1_5 first), not the one of the join (1_1).
            Assert.Contains("sprite=card_01_02", deal);
            // The start message is in the chat twice: once from the deal carried by the computer's
            // join, and once from ntNewCardInfo.
            Assert.Equal(2, Count(deal, "※ 게임 시작합니다."));
        }
    }

    [Fact]
    public void G3_PickingACardSendsItAndShowsBothFacesThenTheLastPickStartsTheDeal()
    {
        using var h = new Harness();
        h.Run(Flows.Join(Flows.EnterRoom, new[] { Flows.NewCardInfo, "wait 1" }));
        // Only the first of the two picks is sent, and a second click on the pick is ignored.
        string mine = h.Run("click " + FirstTurn + "/Card2/Select", "click " + FirstTurn + "/Card3/Select", "show " + FirstTurn + "/Card2", "show " + FirstTurn + "/Card3");
        Assert.Equal(1, Count(mine, "emit requestFirstSelect"));
        // The picked card turns face up with the own mark, while Card3 stays face down.
        Assert.Contains("Select @(-105,0) sprite=card_11_01\n    ImgMySelect", mine);
        Assert.Contains("Select @(-35,0) sprite=card_back", mine);

        // The server reports both picks. B's choice shows B's card with the enemy mark, and A is
        // shown as the first player.
        string other = h.Run("server ntFirstSelect {\"n_id\":101,\"b_is_start_play\":false}", "server ntFirstSelect {\"n_id\":202,\"b_is_start_play\":true}", "wait 0.5", "show " + FirstTurn, "show " + Game + "TextChat");
        Assert.Contains("sprite=card_02_01\n      ImgEnemySelect", other);
        Assert.Contains("MyFirst @(0,-120) sprite=first_turn_my", other);
        Assert.Contains("text=\"※ A님이 선입니다.\"", other);

        // After 3 more seconds, the pick is removed and the game starts.
        string deal = h.Run("wait 3", "show " + FirstTurn, "show " + Game + "TextChat");
        Assert.Contains("(not shown) " + FirstTurn, deal);
        Assert.Contains("text=\"※ 게임 시작합니다.\"", deal);
    }

    [Fact]
    public void G4_TheDealLaysTheFloorAndBothHandsGivesTheBonusToTheFirstAndOpensHisTurn()
    {
        using var h = new Harness();
        // BonusDeal puts 13_2 on the floor, so the deal must hand it to A, the first player.
        h.Run(Flows.Join(Flows.EnterRoom, new[] { BonusDeal, "wait 1", "click " + FirstTurn + "/Card2/Select",
            "server ntFirstSelect {\"n_id\":101,\"b_is_start_play\":false}", "server ntFirstSelect {\"n_id\":202,\"b_is_start_play\":true}" }));
        string deal = h.Run("wait 5", "show " + Game + "FieldList", "show " + Game + "ObjCard_Enemy", "show " + Game + "ObjCard_My", "show " + Game + "ObjCard_MyPoint/Pee", "show " + Game + "MyTurnBar", "wait 3.5", "show " + Game + "TimerMy");
        Assert.Contains("emit requestEndTurn {}", deal);
        // Part keeps only the text between FieldList and ObjCard_Enemy, so the 8 field sprites are
        // counted without either hand.
        string field = Part(deal, "FieldList", "ObjCard_Enemy");
        Assert.Equal(8, Count(field, "sprite=card_"));
        // The bonus card must not stay on the floor.
        Assert.DoesNotContain("card_13_01", field);
        Assert.Equal(10, Count(Part(deal, "ObjCard_Enemy", "ObjCard_My"), "sprite=card_back"));
        // Own cards face up and sorted by month, with hint arrows on those whose month lies on the floor.
        Assert.Matches(@"Slot0 @\(-270,-300\)\n    Card\d+ @\(-270,-300\) sprite=card_01_02(.|\n)*sprite=card_02(.|\n)*sprite=card_03_01(.|\n)*Slot9 @\(270,-300\)\n    Card\d+ @\(270,-300\) sprite=card_12_02", deal);
        // Slot 0 holds 1_5 and 1_100 lies on the floor, so it gets a blue hint arrow. Slot 9 holds
        // month 12, which the floor lacks.
        Assert.Contains("Arrow0 @(-270,-240) sprite=arrow_blue", deal);
        Assert.DoesNotContain("Arrow9", deal);
        // The bonus is found in A's pee pile, between Pee and MyTurnBar.
        Assert.Contains("sprite=card_13_01", Part(deal, "Pee @", "MyTurnBar"));
        Assert.Contains("MyTurnBar @(-400,-250) sprite=turn_bar", deal);
        Assert.Matches(@"TimerMy @\(330,-300\) sprite=timer_\d", deal);
        // After the extra 3.5 seconds, the timer is still visible, because no alpha of 0 follows
        // TimerMy.
        Assert.DoesNotContain("alpha=0\n", After(deal, "TimerMy"));
    }

    [Fact]
    public void G5_BothPlayersBetsMoveTheCardsShowTheScoresAndSwitchTheTurn()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        // Alpha0 plays the tenth slot, slot 9, which holds 12_10.
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"12_10\"],\"bet_type\":1}", h.Run("key Alpha0"));

        // The result takes 5_1 and 5_5 with score 1 and stiff 1. stiff 1 shows as a bbuk count of
        // 1.
        string mine = h.Run(Bet(101, "12_10"), BetResult(101, "5_1", "5_1,5_5", score: 1, stiff: 1), "wait 3",
            "show " + Game + "FieldList", "show " + Game + "ObjCard_MyPoint", "show " + Game + "UpdaterDisplay/MyScore", "show " + Game + "UpdaterDisplay/MyBbuk");
        Assert.Contains("sprite=card_12_02", Part(mine, "FieldList", "ObjCard_MyPoint"));
        // The month-5 cards are gone from the floor, and 12_10 is laid there.
        Assert.DoesNotContain("card_05", Part(mine, "FieldList", "ObjCard_MyPoint"));
        Assert.Contains("Dan @(-160,-200)\n    Card", mine);
        Assert.Contains("sprite=card_05_02", mine);
        Assert.Contains("TextPeeCount @(200,-200) text=\"1\"", mine);
        Assert.Contains("Digit0 @(450,-150) sprite=score_1", mine);
        Assert.Contains("sprite=bbuk_count_1", mine);
        Assert.Contains("emit requestEndTurn {}", mine);

        // The end of turn moves the turn bar to B. B's hand still shows 10 card backs.
        string theirs = h.Run("server ntEndTurn {}", "wait 1", "show " + Game + "EnemyTurnBar", "show " + Game + "ObjCard_Enemy");
        Assert.Contains("EnemyTurnBar @(-400,250) sprite=turn_bar", theirs);
        Assert.Equal(10, Count(theirs, "sprite=card_back"));

        string after = h.Run(Flows.Join(OpponentTurn, new[] { "show " + Game + "ObjCard_EnemyPoint", "show " + Game + "ObjCard_Enemy", "show " + Game + "UpdaterDisplay/EnemyScore", "show " + Game + "MyTurnBar" }));
        Assert.Contains("sprite=card_07_01", after);
        Assert.Contains("sprite=card_07_02", after);
        // B has played 7_5, so 9 backs remain, and the turn bar is back on A's side.
        Assert.Equal(9, Count(after, "sprite=card_back"));
        Assert.Contains("Digit0 @(450,150) sprite=score_2", after);
        Assert.Contains("MyTurnBar @(-400,-250) sprite=turn_bar", after);

        // Slot 9 emptied by the first play: nothing is sent; a click on a card is.
        Assert.DoesNotContain("emit", h.Run("click " + Game + "ObjCard_My/Slot9"));
        // The hand closed up after 12_10 left slot 9, so slot 9 is empty. Slot 0 still sends 1_5.
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"1_5\"],\"bet_type\":1}", h.Run("click " + Game + "ObjCard_My/Slot0"));
    }

    [Fact]
    public void G6_AnIdlePlayerGetsTheFirstFreeCardPickedAndACardPlayedWhenTheTimerRunsOut()
    {
        using var h = new Harness();
        h.Run(Flows.Join(Flows.EnterRoom, new[] { Flows.NewCardInfo }));
        // The pick timer runs without a click. After 8.5 seconds it shows 1 and nothing has been
        // sent.
        string pick = h.Run("wait 8.5", "show " + Game + "TimerMy");
        Assert.DoesNotContain("emit requestFirstSelect", pick);
        Assert.Contains("TimerMy @(330,-300) sprite=timer_1", pick);
        // When the timer runs out, the first free card, Card0, is picked for A.
        string picked = h.Run("wait 1.5", "show " + FirstTurn + "/Card0");
        Assert.Contains("emit requestFirstSelect", picked);
        Assert.Contains("Select @(-245,0) sprite=card_11_01", picked);

        // B's pick starts the deal. A further 6.5 seconds pass without a bet.
        h.Run("server ntFirstSelect {\"n_id\":202,\"b_is_start_play\":true}", "wait 4");
        Assert.DoesNotContain("emit requestCardBet", h.Run("wait 6.5"));
        // The first card whose month lies on the floor (1_5, with 1_100 there) is played.
        string played = h.Run("wait 4.5", "show " + Game + "TimerMy");
        // At the end of the turn timer, the first card whose month lies on the floor is played.
        // That is 1_5, matching 1_100, and the timer is then hidden.
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"1_5\"],\"bet_type\":1}", played);
        Assert.Contains("alpha=0", played);
    }

    [Fact]
    public void G14_TheResultPopupShowsTheWinnerSendsBothRequestsAndClosesItselfBeforeTheNextHand()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        // A wins with 3 points. Besides the score and money, the result carries winner money 500
        // for A and a jackpot of 200 for B.
        string result = h.Run(Flows.Join(WinningPlay, new[] { GameResult("2", 0, ResultUser(101, "A", 3, 300, 50300, winnerMoney: 500), ResultUser(202, "B", 0, 0, 39700, jp: 200)),
            "wait 1.5", "show " + Game + "PopupParent", "show " + Game + "ObjCard_Enemy", "show " + Game + "UpdaterDisplay" }));
        Assert.Contains("emit requestShowGameResult", result);
        Assert.Contains("Digit0 @(60,60) sprite=score_3", result);
        Assert.Contains("TextID @(0,100) text=\"A\"", result);
        Assert.Contains("TextMoney @(0,0) text=\"+300\"", result);
        Assert.Contains("sprite=result_wintype_pee", result);
        Assert.DoesNotContain("card_back", Part(result, "ObjCard_Enemy", "UpdaterDisplay"));
        Assert.Contains("TextMyMoney @(-400,-310) text=\"50,300백만알\"", result);
        Assert.Contains("TextEnemyMoney @(-400,310) text=\"39,700백만알\"", result);
        // The reward money shows 900.
        Assert.Contains("TextRewardMoney @(420,300) text=\"900\"", result);

        // 2.5 seconds later, requestGameResultEnd is sent without a click. The win shows in the
        // chat, and the win and star animations show 500 and 200.
        string later = h.Run("wait 2.5", "show " + Game + "TextChat", "show " + Game + "EffectCanvas");
        Assert.Contains("emit requestGameResultEnd {\"mem_id\":101}", later);
        Assert.Contains("text=\"A : 3점 승리\"", later);
        Assert.Contains("Animation_WinWinBrozenBottom(Clone)", later);
        Assert.Contains("text=\"+500백만알\"", later);
        Assert.Contains("Animation_StarTop(Clone)", later);
        Assert.Contains("text=\"200백만알\"", later);

        // After another 2.5 seconds, the result popup closes by itself.
        Assert.DoesNotContain("PopupResult", h.Run("wait 2.5", "show " + Game + "PopupParent"));
        string next = h.Run(Flows.NewCardInfo, "wait 1", "show " + FirstTurn, "show " + Game + "ObjCard_My/Slot0");
        Assert.Contains("ObjFirstTurn(Clone) @(0,0)", next);
        // The next deal opens a new pick. Slot 0 is listed with no card under it, so the old hand
        // was cleared.
        Assert.Contains("Slot0 @(-270,-300)\n", next);
        Assert.DoesNotContain("sprite=card_", After(next, "Slot0 @"));
    }

    [Fact]
    public void G19_LeaveAndMoveAreReservedAndCancelledAndTheOpponentMovesOut()
    {
        using var h = new Harness();
        h.Run(Flows.EnterRoom);
        // The leave is only reserved while the server reply says b_is_game_out false. The button
        // is swapped for its reserved form.
        string leave = h.Run("click " + Game + "ButtonGameOut", "server ntGameOut {\"n_id\":101,\"b_is_game_out\":false}", "show " + Game + "ButtonGameOut", "show " + Game + "ButtonGameOutReservation");
        Assert.Contains("emit requestGameOut", leave);
        Assert.Contains("(not shown) " + Game + "ButtonGameOut\n", leave);
        Assert.Contains("ButtonGameOutReservation @(470,360) sprite=btn_game_out_reserved", leave);
        // Clicking the reserved button cancels the reservation once the server answers, and the
        // plain button returns.
        string stay = h.Run("click " + Game + "ButtonGameOutReservation", "server responseCancelRvGameOut {}", "show " + Game + "ButtonGameOut");
        Assert.Contains("emit requestCancelRvGameOut", stay);
        Assert.Contains("ButtonGameOut @(470,360) sprite=btn_game_out", stay);

        // Moving rooms is reserved and cancelled in the same way, through its own buttons and
        // messages.
        string move = h.Run("click " + Game + "ButtonRoomMove", "server ntMoveRoom {\"n_id\":101,\"b_is_move_room\":false}", "show " + Game + "ButtonRoomMoveReservation",
            "click " + Game + "ButtonRoomMoveReservation", "server responseCancelRvMoveOut {}", "show " + Game + "ButtonRoomMove");
        Assert.Contains("emit requestMoveRoom", move);
        Assert.Contains("ButtonRoomMoveReservation @(400,360) sprite=btn_room_move_reserved", move);
        Assert.Contains("emit requestCancelRvMoveOut", move);
        Assert.Contains("ButtonRoomMove @(400,360) sprite=btn_room_move", move);

        // B moving out is reported like a leave, and the practice button is shown again.
        string gone = h.Run("server ntMoveRoom {\"n_id\":202,\"b_is_move_room\":true}", "wait 0.5", "show " + Game + "TextChat", "show " + Game + "ButtonPractice");
        Assert.Contains("text=\"※ B 님이 방에서 퇴장하셨습니다.\"", gone);
        Assert.Contains("ButtonPractice @(0,0) sprite=btn_practice", gone);

        // A reserved move carried out: A joins again by the room's uuid and stakes.
        string moved = h.Run(Flows.OpponentJoins, "server ntMoveRoom {\"n_id\":101,\"b_is_move_room\":true}", "show " + Game + "TextChat");
        // A's carried-out move rejoins with the room's uuid r1 and stake 100.
        Assert.Contains("emit requestJoinRoom {\"n_room_type\":1,\"n_stakes\":100,\"str_uuid\":\"r1\"}", moved);
        // The chat Content has no child left after the move, and no Message is listed.
        Assert.Contains("TextChat @(-380,0)\n  Content @(-380,0)\n", moved);
        Assert.DoesNotContain("Message", moved);

        // A confirmed leave hides the game and shows the lobby with A's name.
        string lobby = h.Run(Flows.OpponentJoins, "click " + Game + "ButtonGameOut", "server responseGameOut {\"b_is_game_out\":true}", "wait 2", "show /Canvas/Game", "show /Canvas/Lobby/InfoUpdaterLobby/TextID");
        Assert.Contains("(not shown) /Canvas/Game", lobby);
        Assert.Contains("TextID @(0,0) text=\"A\"", lobby);
    }

    [Fact]
    public void G20_PracticeAsksTheServerAndTheComputerDealsAtOnce()
    {
        using var h = new Harness();
        h.Run(Flows.Join(Flows.Login, Flows.MakeRoom));
        // Alone in a new room, the practice button is shown, and pressing it asks the server.
        string room = h.Run("show " + Game + "ButtonPractice", "show " + Game + "UpdaterDisplay/TextMyID", "click " + Game + "ButtonPractice");
        Assert.Contains("ButtonPractice @(0,0) sprite=btn_practice", room);
        // Alone in the made room: the own name is the one of the login.
        Assert.Contains("TextMyID @(-400,-280) text=\"A\"", room);
        Assert.Contains("emit requestPractice", room);

        // The computer's join deals at once without a pick and starts A's turn.
        string deal = h.Run(ComputerJoins, "wait 0.5", "show " + FirstTurn, "wait 3.5", "show " + Game + "UpdaterDisplay", "show " + Game + "ObjCard_My/Slot0", "show " + Game + "TextChat", "show " + Game + "ButtonPractice", "show " + Game + "MyTurnBar");
        Assert.Contains("(not shown) " + FirstTurn, deal);
        // The computer is shown under a fixed name instead of its nickname from the join, and with
        // no money.
        Assert.Contains("TextEnemyID @(-400,-198) text=\"컴퓨터\"", deal);
        Assert.Contains("TextEnemyMoney @(-400,310) text=\"\"", deal);
        // A's hand is the one carried by the join, which holds 1_1.
        Assert.Contains("sprite=card_01_03", deal);
        Assert.Contains("text=\"※ 게임 시작합니다.\"", deal);
        // No first-player message appears in practice.
        Assert.DoesNotContain("선입니다", deal);
        Assert.Contains("(not shown) " + Game + "ButtonPractice", deal);
        Assert.Contains("emit requestEndTurn {}", deal);
        Assert.Contains("MyTurnBar @(-400,-250) sprite=turn_bar", deal);
    }

    [Fact]
    public void ClicksAndKeysDoNothingWhileABetIsPendingOrInTheOpponentsTurn()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        // The first click on slot 2 sends a bet.
        Assert.Contains("emit requestCardBet", h.Run("click " + Game + "ObjCard_My/Slot2"));
        // Until the server answers, another click and a number key send no second bet.
        Assert.DoesNotContain("emit requestCardBet", h.Run("click " + Game + "ObjCard_My/Slot3", "key Alpha1"));

        // A's bet is played out and the turn passes to B.
        h.Run(Bet(101, "3_100"), BetResult(101, "5_1", "3_100,3_1,5_1,5_5"), "wait 3", "server ntEndTurn {}", "wait 1");
        // During B's turn, neither a click nor a keypad key sends a bet.
        Assert.DoesNotContain("emit requestCardBet", h.Run("click " + Game + "ObjCard_My/Slot0", "key Keypad1", "wait 0.5"));
    }

    [Fact]
    public void TheLoserSeesTheOpponentsWinAndClosesThePopupByItsButton()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        string result = h.Run(Flows.Join(WinningPlay, new[] { GameResult("2", 0, ResultUser(202, "B", 5, 500, 40500), ResultUser(101, "A", 0, 0, 49500)),
            "wait 1.5", "show " + Game + "PopupParent", "show " + Game + "UpdaterDisplay/TextMyMoney" }));
        // The result popup names B as the winner with B's score and money. A's own money display
        // shows the loss.
        Assert.Contains("TextID @(0,100) text=\"B\"", result);
        Assert.Contains("sprite=score_5", result);
        Assert.Contains("TextMoney @(0,0) text=\"+500\"", result);
        Assert.Contains("text=\"49,500백만알\"", result);

        // The OK button closes the popup at once, without waiting for the timer.
        string closed = h.Run("click " + Game + "PopupParent/PopupResult(Clone)/ButtonOK", "show " + Game + "PopupParent");
        Assert.Contains("PopupParent @(0,0)\n", closed);
        Assert.DoesNotContain("PopupResult", closed);
    }

    [Fact]
    public void AReservedLeaveHidesTheResultAndTheServerThenSendsThePlayerToTheLobby()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        // A reserves the leave before the hand ends.
        h.Run("click " + Game + "ButtonGameOut", "server ntGameOut {\"n_id\":101,\"b_is_game_out\":false}");
        string result = h.Run(Flows.Join(WinningPlay, new[] { GameResult("2", 0, ResultUser(101, "A", 3, 300, 50300, gameOut: true), ResultUser(202, "B", 0, 0, 39700)),
            "wait 1.5", "show " + Game + "PopupParent", "wait 2.5", "show " + Game + "PopupParent" }));
        // The result panel is still drawn.
        Assert.Contains("Panel1 @(0,0) sprite=result_panel", result);
        // After requestGameResultEnd, the popup parent is empty, so the reserved leave hides the
        // result.
        Assert.Contains("PopupParent @(0,0)\n", After(result, "requestGameResultEnd"));
        Assert.DoesNotContain("PopupResult", After(result, "requestGameResultEnd"));

        // The server's confirmed leave sends A to the lobby, which shows the money and win count
        // from the result.
        string lobby = h.Run("server ntGameOut {\"n_id\":101,\"b_is_game_out\":true}", "wait 2", "show /Canvas/Game", "show /Canvas/Lobby/InfoUpdaterLobby");
        Assert.Contains("(not shown) /Canvas/Game", lobby);
        Assert.Contains("TextMoney @(0,0) text=\"50,300백만알\"", lobby);
        Assert.Contains("TextWinCount @(0,0) text=\"1승\"", lobby);
    }

    /// <summary>
    /// Returns the text from the first occurrence of from. If from is missing, IndexOf gives -1 and
    /// Substring throws, which fails the test.
    /// </summary>
    static string After(string text, string from) => text.Substring(text.IndexOf(from));

    /// <summary>The text from the first <paramref name="from"/> up to the next <paramref name="to"/> (or the end).</summary>
    static string Part(string text, string from, string to)
    {
        // If from is missing, the part is empty, so an assert that the part contains a sprite
        // fails instead of throwing.
        int start = text.IndexOf(from);
        if (start < 0) return "";
        // The search for to starts after from, so the end is never found inside from itself. For
        // example, Part(deal, "Pee @", "MyTurnBar") spans only the pee pile.
        int end = text.IndexOf(to, start + from.Length);
        return end < 0 ? text.Substring(start) : text.Substring(start, end - start);
    }
}
