/*
 * Drives the client through scripted commands and asserts on the text each Run returns: the
 * objects shown, their sprites and texts, and the requests the client emitted. Commands are
 * clicks, server messages, waits and show requests. Each test builds a new Harness from
 * Flows.Dealt, or from DealtWith, which swaps only the ntNewCardInfo message. It then plays turns
 * made from TurnA, TurnB and EndTurn. Those turns name cards of the dealt hand, so any other deal
 * has to keep TurnA's and TurnB's cards where they are.
 */
using System;
using Xunit;
using static Flows;
using static Harness;

/// <summary>
/// Game jobs G12 (go / stop), G15 (nagari), G16 (mission), G17 (money update during play),
/// G18 (win-win announcements) and G21 (combination effects), played on the hand of Flows.Dealt
/// (A = 101 is the tester and moves first, B = 202) or on a deal of its own.
/// </summary>
public class GameEffectTests
{
    const string Game = "/Canvas/Game/";
    /// <summary>
    /// Popups has no trailing slash, unlike Game, so every path under it adds its own "/".
    /// </summary>
    const string Popups = "/Canvas/Game/PopupParent";

    /// <summary>The client sends requestEndTurn after the turn's animation; the server answers.</summary>
    static readonly string[] EndTurn = { "wait 3", "server ntEndTurn {}", "wait 1" };

    // A's first turn and B's first turn on the hand of Flows.Dealt.
    static readonly string[] TurnA = { "click " + Game + "ObjCard_My/Slot2", Bet(101, "3_100"), BetResult(101, "5_1", "3_100,3_1,5_1,5_5") };
    /// <summary>
    /// B's turn has no click because the tester plays A, so B's move is only the two server
    /// messages.
    /// </summary>
    static readonly string[] TurnB = { Bet(202, "7_5"), BetResult(202, "9_1", "7_5,7_10") };

    /// <summary>
    /// The gauges and the bell count are fixed. G17 reads them back in the lobby, where a bell
    /// gauge of 30 shows as fill 0.3 and the bell count as "1".
    /// </summary>
    static string MoneyUser(int id, long money, long take, long jp = 0, long reward = 0) =>
        $$"""{"n_id":{{id}},"big_money":{{money}},"n_reward":{{reward}},"f_key_gauge":10,"f_star_gauge":20,"f_bell_gauge":30,"n_bell_count":1,"n_star_level":1,"big_take_money":{{take}},"n_levelup_jp":{{jp}}}""";

    /// <summary>
    /// In G17, bettingType 7 comes with the first-ppuk chat line, 10 with the first ddadak and 9
    /// with the first jjok.
    /// </summary>
    static string Money(int bettingType, string first, string second) =>
        $$"""server ntUpdateGameMoney {"bettingType":{{bettingType}},"userList":[{{first}},{{second}}]}""";

    /// <summary>Flows.Dealt with another ntNewCardInfo.</summary>
    static string[] DealtWith(string newCardInfo) => Array.ConvertAll(Flows.Dealt, c => c == Flows.NewCardInfo ? newCardInfo : c);

    /// <summary>
    /// The popup reads its numbers from BetResult. Score 3 shows as score_3, go count 0 as
    /// go_count_0 and money 300 as "+300". Win types "7,1" land by type rather than by list order:
    /// 7 in WinType6, 1 in WinType0, and WinType1 stays empty.
    /// </summary>
    [Fact]
    public void G12_GoStopPopupsSendTheChoiceAndShowTheGo()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        // A's take reaches the go threshold (take type ThirtyPoint 15): A's own popup.
        string output = h.Run("click " + Game + "ObjCard_My/Slot2", Bet(101, "3_100"),
            BetResult(101, "5_1", "3_100,3_1,5_1,5_5", "15", score: 3, money: 300, winTypes: "7,1"), "wait 3", "show " + Popups);
        Shows(output, "Digit0", "sprite=score_3");
        Shows(output, "ImgGoCount", "sprite=go_count_0");
        Shows(output, "TextMoney", "text=\"+300\"");
        Shows(output, "WinType6", "sprite=result_wintype_go");
        Shows(output, "WinType0", "sprite=result_wintype_gwang");
        Assert.DoesNotContain("WinType1 @", output);

        // The click alone must emit requestGo and close A's popup. The ntGo that follows, with go
        // count 1, brings up the go1 effect and the go_count_1 sprite under MyGo.
        output = h.Run("click " + Popups + "/PopupGoMy(Clone)/ButtonGo",
            "server ntGo {\"n_id\":101,\"b_is_go\":true,\"n_score\":3,\"n_go_count\":1}", "wait 0.1",
            "show " + Popups, "show " + Game + "EffectCanvas", "show " + Game + "UpdaterDisplay/MyGo");
        Assert.Contains("emit requestGo {\"b_is_go\":true}", output);
        Assert.DoesNotContain("PopupGoMy", output);
        Assert.Contains("go1(Clone)", output);
        Shows(output, "Img", "sprite=go_count_1");

        // B reaches it next: A sees the waiting popup and sends nothing; B's stop removes it.
        output = h.Run(Flows.Join(EndTurn, new[] { Bet(202, "7_5"), BetResult(202, "9_1", "7_5,7_10", "15", score: 3, money: 300), "wait 3", "show " + Popups }));
        Assert.Contains("PopupGoEnemy(Clone)", output);
        Assert.DoesNotContain("PopupGoMy", output);
        output = h.Run("server ntGo {\"n_id\":202,\"b_is_go\":false,\"n_score\":3,\"n_go_count\":0}", "wait 1", "show " + Popups);
        Assert.DoesNotContain("PopupGoEnemy", output);
        Assert.DoesNotContain("emit requestGo", output);
        Assert.DoesNotContain("emit requestEndTurn", output);
    }

    /// <summary>
    /// Go count 1 shows as TextPrevGoCount "1" and money 1200 as "+1,200". Nothing is sent while
    /// the popup waits. Nine more seconds after the three already waited are enough for its timer
    /// to choose go by itself.
    /// </summary>
    [Fact]
    public void G12_GoPopupPlaysGoWhenTheTimerRunsOut()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        string output = h.Run("click " + Game + "ObjCard_My/Slot2", Bet(101, "3_100"),
            BetResult(101, "5_1", "3_100,3_1,5_1,5_5", "15", score: 4, goCount: 1, money: 1200), "wait 3", "show " + Popups);
        Shows(output, "TextPrevGoCount", "text=\"1\"");
        Shows(output, "TextMoney", "text=\"+1,200\"");
        Assert.DoesNotContain("emit requestGo", output);

        output = h.Run("wait 9", "show " + Popups);
        Assert.Contains("emit requestGo {\"b_is_go\":true}", output);
        Assert.DoesNotContain("PopupGoMy", output);
    }

    /// <summary>
    /// The result arrives right after TurnA's BetResult. The client must emit both result requests,
    /// the second with A's id. Nagari count 2 must show nagari_x4 instead of the result popup.
    /// </summary>
    [Fact]
    public void G15_NagariShowsTheMultiplierAndKeepsTheIconWhileNagariGoesOn()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        // A natural end: the result comes with the turn's result.
        string output = h.Run(Flows.Join(TurnA, new[]
        {
            GameResult("9", 2, ResultUser(101, "A", 0, 0, 50000), ResultUser(202, "B", 0, 0, 40000)),
            "wait 4", "show " + Popups, "show " + Game + "NagariIcon",
        }));
        Assert.Contains("emit requestShowGameResult", output);
        Assert.Contains("emit requestGameResultEnd {\"mem_id\":101}", output);
        Shows(output, "PopupNagari(Clone)", "sprite=nagari_x4");
        Assert.DoesNotContain("PopupResult", output);
        Assert.Contains("NagariIcon @", output);

        // A new deal whose nagari count is still 2 keeps the icon.
        output = h.Run("click " + Popups + "/PopupNagari(Clone)/ButtonOK", "show " + Popups,
            Flows.NewCardInfo.Replace("\"n_nagari_count\":0", "\"n_nagari_count\":2"), "wait 0.5", "show " + Game + "NagariIcon");
        Assert.DoesNotContain("PopupNagari", output);
        Assert.Contains("NagariIcon @", output);

        // A hand after a won game drops the icon.
        output = h.Run(Flows.NewCardInfo, "wait 0.5", "show " + Game + "NagariIcon");
        Assert.Contains("(not shown) " + Game + "NagariIcon", output);
    }

    [Fact]
    public void G16_MissionIsAnnouncedAfterTheSecondTurnMarksTheCardsAndSucceeds()
    {
        // Mission 3 (cherry blossom, x2); A holds 3_100 and 3_5, B flips the second 3_1 onto the floor.
        string deal = Flows.NewCardInfo.Replace("\"4_5\"", "\"X\"").Replace("\"3_5\"", "\"4_5\"").Replace("\"X\"", "\"3_5\"");
        // The deal above swaps 4_5 and 3_5 through the placeholder X: A's 4_5 becomes X, B's 3_5
        // becomes 4_5, then X becomes 3_5. Replacing the two directly would leave both hands with
        // the same id.
        using var h = new Harness();
        h.Run(DealtWith(deal));
        // After only A's first turn the mission must still be hidden.
        string output = h.Run(Flows.Join(TurnA, EndTurn, new[] { "show " + Game + "ObjectMission" }));
        Assert.Contains("(not shown) " + Game + "ObjectMission", output);

        // B flips 3_1, and the mission appears once B's turn has ended. Card0 to Card3 show the
        // month-3 cards and X2 the multiple. The marks are on the Down side.
        output = h.Run(Flows.Join(new[] { Bet(202, "7_5"), BetResult(202, "3_1", "7_5,7_10") }, EndTurn,
            new[] { "show " + Game + "ObjectMission", "show " + Game + "TextChat" }));
        Shows(output, "Card0", "sprite=card_03_01");
        Shows(output, "Card3", "sprite=card_03_04");
        Shows(output, "X2", "sprite=mission_x2");
        Assert.Contains("ImgMissionDown @", output);
        Assert.DoesNotContain("ImgMissionUp @", output);
        Shows(output, "Message(Clone)", "text=\"※ 미션 '벚꽃', 승리시 2배\"");

        // After TurnA, A's slot 2 holds the swapped-in 3_5. The click must emit a one-card bet of
        // it, and taking 3_1 completes the mission on A's Down side.
        output = h.Run("click " + Game + "ObjCard_My/Slot2", Bet(101, "3_5"), BetResult(101, "10_1", "3_5,3_1"),
            "wait 1.5", "show " + Game + "ObjectMission", "show " + Game + "TextChat");
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"3_5\"],\"bet_type\":1}", output);
        Shows(output, "Message(Clone)", "text=\"※ A님이 미션 성공!!!\"");
        Assert.Contains("CompleteDown @", output);
        Assert.Contains("EffectComplete @", output);
        Assert.DoesNotContain("CompleteUp @", output);
    }

    [Fact]
    public void G16_NoMissionAnnouncesTheMultiple()
    {
        // No mission: the cards stay hidden, the "all" mark shows and the multiple is announced.
        using var h = new Harness();
        // With mission data 0 the four card slots stay empty and the "all" mark shows. The
        // announced multiple 2 still comes from n_mission_multiple.
        h.Run(DealtWith(Flows.NewCardInfo.Replace("\"n_mission_data\":3", "\"n_mission_data\":0")));
        string output = h.Run(Flows.Join(TurnA, EndTurn, TurnB, EndTurn,
            new[] { "show " + Game + "ObjectMission", "show " + Game + "TextChat" }));
        Shows(output, "All", "sprite=mission_all");
        Assert.DoesNotContain("Card0 @", output);
        Shows(output, "Message(Clone)", "게임 승리시 2배의 금액을 받습니다.");
    }

    /// <summary>
    /// A's entry carries money 50500, take 500, jackpot 1000 and reward 800. These must show as
    /// "50,500백만알", "+500백만알", a jackpot of "1,000백만알" with the star on A's side (StarBottom), and
    /// reward "800".
    /// </summary>
    [Fact]
    public void G17_MoneyUpdateDuringPlayShowsMoneyChatLinesAndTheStar()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        // A's first ppuk (5 x the stake 100) with a star jackpot for A.
        string output = h.Run(Flows.Join(TurnA, new[]
        {
            Money(7, MoneyUser(101, 50500, 500, 1000, 800), MoneyUser(202, 39500, 0)),
            "wait 2", "show " + Game + "EffectCanvas", "show " + Game + "UpdaterDisplay", "show " + Game + "TextChat",
        }));
        Shows(output, "TextMoney", "text=\"1,000백만알\"");
        Assert.Contains("Animation_StarBottom(Clone)", output);
        Shows(output, "TextMyMoney", "text=\"50,500백만알\"");
        Shows(output, "TextEnemyMoney", "text=\"39,500백만알\"");
        Shows(output, "TextRewardMoney", "text=\"800\"");
        Shows(output, "Message(Clone)", "text=\"※ 첫 뻑\"");
        Shows(output, "Message(Clone)", "text=\"※ A님 : +500백만알\"");
        // The turn ends only when the star animation has gone.
        Assert.DoesNotContain("emit requestEndTurn", output);
        // requestEndTurn is held back until the star animation is gone, which takes less than
        // these five more seconds.
        output = h.Run("wait 5", "show " + Game + "EffectCanvas");
        Assert.Contains("emit requestEndTurn", output);
        Assert.DoesNotContain("Animation_Star", output);

        // B's first ddadak, B's entry first, with a star jackpot for B: the star plays on B's side.
        output = h.Run(Flows.Join(new[] { "server ntEndTurn {}", "wait 1" }, TurnB, new[]
        {
            Money(10, MoneyUser(202, 39700, 200, 500), MoneyUser(101, 50300, 0)),
            "wait 2", "show " + Game + "UpdaterDisplay/TextMyMoney", "show " + Game + "TextChat", "show " + Game + "EffectCanvas", "wait 5",
        }));
        Assert.Contains("Animation_StarTop(Clone)", output);
        Assert.DoesNotContain("Animation_StarBottom", output);
        Shows(output, "TextMyMoney", "text=\"50,300백만알\"");
        Shows(output, "Message(Clone)", "text=\"※ 첫 따닥\"");
        Shows(output, "Message(Clone)", "text=\"※ B님 : +200백만알\"");

        // A's first jjok.
        output = h.Run(Flows.Join(EndTurn, new[]
        {
            "click " + Game + "ObjCard_My/Slot0", Bet(101, "1_5"), BetResult(101, "2_1", "1_5,1_100,2_1,2_5"),
            Money(9, MoneyUser(101, 50400, 100), MoneyUser(202, 39600, 0)),
            "wait 2", "show " + Game + "TextChat",
        }));
        Shows(output, "Message(Clone)", "text=\"※ 첫 쪽\"");
        Shows(output, "Message(Clone)", "text=\"※ A님 : +100백만알\"");

        // The gauges show in the lobby (bell count 1, bell gauge 30 of 100).
        output = h.Run("click " + Game + "ButtonGameOut", "server responseGameOut {\"b_is_game_out\":true}", "wait 2",
            "show /Canvas/Lobby/ObjectBell");
        Shows(output, "TextCount", "text=\"1\"");
        Shows(output, "Gage", "fill=0.3");
    }

    /// <summary>
    /// Grade 1 shows the bronze Next announcement and grade 3 the gold Current one. Both are gone
    /// 3.5 seconds later.
    /// </summary>
    [Fact]
    public void G18_WinWinAnnouncementsShowAndGo()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        string output = h.Run("server ntWinnerNext {\"n_winner_grade\":1}", "server ntWinnerCurrent {\"n_winner_grade\":3}",
            "wait 0.1", "show " + Popups);
        Assert.Contains("WinWinBronzeNext(Clone)", output);
        Assert.Contains("WinWinGoldCurrent(Clone)", output);
        output = h.Run("wait 3.5", "show " + Popups);
        Assert.DoesNotContain("WinWin", output);
    }

    /// <summary>
    /// Each announcement gets its own Harness, disposed at the end of its loop pass. After
    /// ntWinnerCurrent the hand's winner money 7000 shows as "+7,000백만알". After ntWinnerNext no
    /// WinWin animation plays at all.
    /// </summary>
    [Fact]
    public void G18_NextGameAnnouncementSuppressesTheWinnerRewardOfTheHand()
    {
        foreach (string announcement in new[] { "ntWinnerCurrent", "ntWinnerNext" })
        {
            using var h = new Harness();
            h.Run(Flows.Dealt);
            string output = h.Run(new[]
            {
                "server " + announcement + " {\"n_winner_grade\":1}", "click " + Game + "ObjCard_My/Slot2",
                Bet(101, "3_100"), BetResult(101, "5_1", "3_100,3_1,5_1,5_5", "15", score: 3, money: 300),
                "wait 3",
                "click " + Popups + "/PopupGoMy(Clone)/ButtonStop",
                "server ntGo {\"n_id\":101,\"b_is_go\":false,\"n_score\":3,\"n_go_count\":0}",
                "wait 1",
                GameResult("2", 0, ResultUser(101, "A", 3, 300, 50300, 7000), ResultUser(202, "B", 0, 0, 39700)),
                "wait 2.5", "show " + Game + "EffectCanvas",
            });
            Assert.Contains("emit requestGo {\"b_is_go\":false}", output);
            if (announcement == "ntWinnerNext")
                Assert.DoesNotContain("Animation_WinWin", output);
            else
                Shows(output, "TextMoney", "text=\"+7,000백만알\"");
        }
    }

    /// <summary>
    /// The first take gives A 1_5 and 2_5, which is not yet a set. 3_5 completes the red ribbons,
    /// and 8_100 joins 1_100 and 3_100 for three lights. With 2_10 and 8_10 taken, godori must
    /// still not play.
    /// </summary>
    [Fact]
    public void G21_CombinationEffectsPlayWhenASetIsComplete()
    {
        // A takes 1_5+1_100 and 2_5+2_10, then 3_5+3_100 and 8_100+8_10: red ribbons and three lights.
        const string deal = "server ntNewCardInfo {\"n_mission_data\":0,\"n_mission_multiple\":1,\"array_floor_cards\":[\"1_100\",\"2_10\",\"3_100\",\"8_10\",\"4_5\",\"6_1\",\"7_10\",\"10_1\"],\"array_floor_bonus_cards\":[],\"array_floor_chong_tong_cards\":[],\"n_nagari_count\":0,\"array_users\":[{\"n_id\":101,\"b_is_first\":true,\"str_select_card_id\":\"11_100\",\"array_holding_cards\":[\"1_5\",\"3_5\",\"9_10\",\"10_5\",\"11_100\",\"12_10\",\"5_10\",\"6_10\",\"11_2\",\"12_5\"]},{\"n_id\":202,\"b_is_first\":false,\"str_select_card_id\":\"2_10\",\"array_holding_cards\":[\"7_5\",\"5_5\",\"9_5\",\"10_10\",\"11_1\",\"12_100\",\"1_1\",\"2_1\",\"3_1\",\"4_1\"]}]}";
        using var h = new Harness();
        h.Run(DealtWith(deal));
        string output = h.Run(Flows.Join(new[] { "click " + Game + "ObjCard_My/Slot0", Bet(101, "1_5"), BetResult(101, "2_5", "1_5,1_100,2_5,2_10") },
            EndTurn, TurnB, EndTurn, new[] { "show " + Game + "EffectCanvas" }));
        Assert.DoesNotContain("hongdan(Clone)", output);

        output = h.Run("click " + Game + "ObjCard_My/Slot0", Bet(101, "3_5"), BetResult(101, "8_100", "3_5,3_100,8_100,8_10"),
            "wait 1.5", "show " + Game + "EffectCanvas");
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"3_5\"],\"bet_type\":1}", output);
        Assert.Contains("hongdan(Clone)", output);
        Assert.Contains("gwang_3(Clone)", output);
        Assert.DoesNotContain("godori", output);
        // Both effects must be gone 2.5 seconds later.
        output = h.Run("wait 2.5", "show " + Game + "EffectCanvas");
        Assert.DoesNotContain("hongdan(Clone)", output);
        Assert.DoesNotContain("gwang_3(Clone)", output);
    }
}
