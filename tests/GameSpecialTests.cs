/*
 * Drives the client through scripted server messages, clicks, key presses and waits to check the
 * special plays of a hand: choosing between two floor cards, the shake, the bomb and its dummy
 * cards, the bonus card, moving the nine and chong-tong. Each test makes its own Harness and
 * brings it to a dealt hand through Dealt or ChongTongStart. It then runs further steps and
 * asserts on the text each Run returns, which holds emit lines and shown objects with their
 * position and sprite. Later Run calls build on the state the earlier ones left, so the order of
 * steps inside a test matters.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Flows;
using static Harness;

/// <summary>
/// G7 two-card choices, G8 shake, G9 bomb and dummy cards, G10 bonus card, G11 moving the nine,
/// G13 chong-tong: A (101, the tester, first to move) against B (202).
/// </summary>
public class GameSpecialTests
{
    // A holds three 8s (month not on the field: shake), three 1s with 1_100 on the field (bomb),
    // the bonus 13_2 and the nine 9_10; B three 3s (bomb), three 12s (shake) and the bonus 13_3.
    // Sorted, A's slots are 0-2 month 1, 3 8_100, 4 8_10, 5 8_1, 6 9_10, 7 10_10, 8 11_100, 9 13_2.
    const string Floor = "1_100,2_10,3_5,4_10,5_10,6_10,7_10,10_5";
    /// <summary>
    /// The tests click A's cards by slot, and the hand closes up after each play. After 10_10 in
    /// slot 7 is played, 11_100 moves to slot 7 and 13_2 from slot 9 to slot 8. The bonus test
    /// clicks Slot8 for 13_2 for this reason.
    /// </summary>
    const string HandA = "8_100,8_10,8_1,1_5,1_1,1_1,13_2,9_10,10_10,11_100";
    /// <summary>
    /// B's cards are never clicked. They are played only through server messages. The nine test
    /// swaps 6_5 for 9_10 here, so that B holds the nine.
    /// </summary>
    const string HandB = "2_5,2_1,3_100,3_1,3_1,12_10,12_5,12_2,6_5,13_3";

    /// <summary>
    /// A server step that ends the current turn. It is used between turns so that the next Bet step
    /// belongs to the other player.
    /// </summary>
    const string EndTurn = "server ntEndTurn {}";
    /// <summary>
    /// A show step for the popup parent. Its subtree in the returned text shows which popups are
    /// open. It prints only the line "PopupParent @(0,0)" when none is open.
    /// </summary>
    const string Popups = "show /Canvas/Game/PopupParent";

    /// <summary>In the room with B, the deal sent and the first turn picked (the deal then runs).</summary>
    static string[] Start(string floor, string handA, string handB) => Flows.Join(Flows.EnterRoom, new[]
    {
        $$"""server ntNewCardInfo {"n_mission_data":0,"n_mission_multiple":1,"array_floor_cards":[{{Ids(floor)}}],"array_floor_bonus_cards":[],"array_floor_chong_tong_cards":[],"n_nagari_count":0,"array_users":[{"n_id":101,"b_is_first":true,"str_select_card_id":"1_1","array_holding_cards":[{{Ids(handA)}}]},{"n_id":202,"b_is_first":false,"str_select_card_id":"2_1","array_holding_cards":[{{Ids(handB)}}]}]}""",
        "wait 1",
        "click /Canvas/Game/ObjFirstTurn(Clone)/Card0/Select",
        """server ntFirstSelect {"n_id":101,"b_is_start_play":false}""",
        """server ntFirstSelect {"n_id":202,"b_is_start_play":true}""",
    });

    /// <summary>
    /// The 6.5 second wait lets the deal run after Start, so A can play. The defaults give the
    /// shared deal described above HandA. The last ntFirstSelect in Start carries b_is_start_play
    /// true, and that starts the deal.
    /// </summary>
    static string[] Dealt(string floor = Floor, string handA = HandA, string handB = HandB) =>
        Flows.Join(Start(floor, handA, handB), new[] { "wait 6.5" });

    /// <summary>A turn the test does not look into: bet, result, end of turn.</summary>
    static string[] Turn(int id, string card, string flipped, string taken) =>
        new[] { Bet(id, card), BetResult(id, flipped, taken), "wait 2", EndTurn, "wait 0.5" };

    /// <summary>
    /// Both halves of one turn need a choice: the played card has two matching floor cards, and so
    /// does the flipped card. The same choices are then shown from B's side.
    /// </summary>
    [Fact]
    public void PlayerChoosesBetweenTwoFloorCardsAfterTheBetAndAfterTheFlip()
    {
        // Each test owns a fresh harness, and the using declaration disposes it when the test
        // ends.
        using var h = new Harness();
        // The floor holds the pairs 1_100/1_5, 3_5/3_1 and 2_10/2_5, 6_10/6_5; A's 1_1 is in slot 0.
        h.Run(Dealt("1_100,1_5,2_10,2_5,3_5,3_1,6_10,6_5", "1_1,4_5,7_10,8_100,9_10,10_10,11_100,12_100,12_10,4_10",
            "2_1,5_5,5_10,7_5,9_5,10_5,11_2,12_5,4_1,8_10"));

        // A's 1_1 in slot 0 matches both 1_100 and 1_5 on the floor. After the bet, the server
        // asks A to choose between them with ntTakeBetCardSelect.
        h.Run("click /Canvas/Game/ObjCard_My/Slot0", Bet(101, "1_1"),
            """server ntTakeBetCardSelect {"mem_id":101,"card_id_array":["1_100","1_5"]}""", "wait 1");
        // The two arrow keys and the click all act on the same popup. The asserts below require
        // that exactly one choice leaves the client.
        string choice = h.Run(Popups, "key RightArrow", "key LeftArrow", "click /Canvas/Game/PopupParent/PopupCardSelectMy(Clone)/Card1");
        Assert.Contains("Card1 @(-50,0) sprite=card_01_01", choice);
        Assert.Contains("Card2 @(50,0) sprite=card_01_02", choice);
        // Regex.Matches counts every "emit " in the output. Single fails if the keys or the click
        // sent a second message.
        Assert.Single(Regex.Matches(choice, "emit "));
        Assert.Contains("emit requestBetCardSelect {\"card_id\":\"1_5\"}", choice);

        // The flipped 3_100 is laid at once; the second popup is answered by a click.
        string flip = h.Run("server ntSelectBetCard {}",
            """server ntTakeFloorCardSelect {"n_id":101,"array_flipped_cards":["3_100"],"array_select_cards":["3_5","3_1"]}""",
            "wait 1", Popups, "click /Canvas/Game/PopupParent/PopupCardSelectMy(Clone)/Card1", "key RightArrow");
        // The flip popup shows the two month-3 floor cards. The click is followed by RightArrow,
        // and the next asserts require that the key sends nothing more.
        Assert.Contains("Card1 @(-50,0) sprite=card_03_02", flip);
        Assert.Single(Regex.Matches(flip, "emit "));
        Assert.Contains("emit requestFloorCardSelect {\"card_id\":\"3_5\"}", flip);

        // Once the server confirms the floor choice, the result moves the taken cards into A's
        // point area. No selection popup may stay open after that.
        string taken = h.Run("server ntSelectFloorCard {}", BetResult(101, "3_100", "1_1,1_5,3_100,3_5"), "wait 2",
            Popups, "show /Canvas/Game/ObjCard_MyPoint");
        Assert.DoesNotContain("PopupCardSelectMy", taken);
        Assert.Contains("sprite=card_01_02", taken);
        Assert.Contains("sprite=card_03_01", taken);

        // B's two choices show the waiting popup; A's keys send nothing.
        string waiting = h.Run(EndTurn, "wait 0.5", Bet(202, "2_1"),
            """server ntTakeBetCardSelect {"mem_id":202,"card_id_array":["2_10","2_5"]}""", "wait 1", Popups, "key LeftArrow",
            "server ntSelectBetCard {}",
            """server ntTakeFloorCardSelect {"n_id":202,"array_flipped_cards":["6_1"],"array_select_cards":["6_10","6_5"]}""",
            "wait 1", Popups, "server ntSelectFloorCard {}", BetResult(202, "6_1", "2_1,2_10,6_1,6_10"), "wait 2", Popups);
        // B's two choices each open the waiting popup, one after the bet and one after the flip.
        // So the enemy popup appears once in each of the two Popups outputs.
        Assert.Equal(2, Count(waiting, "PopupCardSelectEnemy_New(Clone)"));
        // requestEndTurn is removed first, because the end of A's turn is allowed here. Any other
        // request in the text means A's LeftArrow during B's popup was sent.
        Assert.DoesNotContain("emit request", waiting.Replace("emit requestEndTurn", ""));
        // The last show must list the popup parent with no child, so the enemy popup is closed
        // after B's result. Removing carriage returns keeps the match independent of line endings.
        Assert.EndsWith("PopupParent @(0,0)\n", waiting.Replace("\r", ""));
    }

    /// <summary>
    /// A holds 8_100, 8_10 and 8_1, and no 8 lies on the floor. So the click asks whether to shake
    /// instead of betting at once.
    /// </summary>
    [Fact]
    public void ThreeOfAMonthOffersTheShakeAndShowsTheShake()
    {
        using var h = new Harness();
        h.Run(Dealt());

        // Slot 3 holds 8_100. The click opens PopupShakeSelect and sends no bet, and the popup
        // offers the month-8 cards and a ButtonYes.
        string popup = h.Run("click /Canvas/Game/ObjCard_My/Slot3", Popups);
        Assert.DoesNotContain("emit requestCardBet", popup);
        Assert.Contains("Card1 @(-80,30) sprite=card_08_01", popup);
        Assert.Contains("Card2 @(0,30) sprite=card_08_02", popup);
        Assert.Contains("ButtonYes", popup);

        // Clicking Card2 answers the popup. It sends 8_10 as bet_type 2 and closes the popup.
        string sent = h.Run("click /Canvas/Game/PopupParent/PopupShakeSelect(Clone)/Card2", Popups);
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"8_10\"],\"bet_type\":2}", sent);
        Assert.DoesNotContain("PopupShakeSelect", sent);

        // The server's shake: A's three 8s shown below, then gone; the shake count shown.
        string shown = h.Run(Bet(101, "8_10", 2), "wait 0.3", "show /Canvas/Game/PopupShake_Bottom(Clone)");
        // The server's shake bet opens the bottom shake popup, and the asserts list card_08_02 and
        // card_08_01 at y -92.
        Assert.Contains("Card1 @(159,-92) sprite=card_08_02", shown);
        Assert.Contains("Card2 @(219,-92) sprite=card_08_01", shown);
        string after = h.Run(BetResult(101, "11_2", "", shakes: 1), "wait 2", "show /Canvas/Game/PopupShake_Bottom(Clone)",
            "show /Canvas/Game/UpdaterDisplay/MyShake");
        // After the result with shakes 1, the bottom popup is hidden again and the own shake
        // counter shows 1.
        Assert.Contains("(not shown) /Canvas/Game/PopupShake_Bottom(Clone)", after);
        Assert.Contains("sprite=shake_count_1", after);

        // B's shake shows B's three 12s above.
        string top = h.Run(EndTurn, "wait 0.5", Bet(202, "12_5", 2), "wait 0.3", Popups);
        // B's shake uses the top popup instead, at y 115, and lists B's month-12 cards.
        Assert.Contains("PopupShake_Top(Clone)", top);
        Assert.Contains("Card1 @(159,115) sprite=card_12_03", top);
        Assert.Contains("sprite=card_12_02", top);
        Assert.Contains("sprite=card_12_04", top);
    }

    /// <summary>
    /// Refusing the shake popup with RightArrow still plays the clicked card, but as a plain bet.
    /// </summary>
    [Fact]
    public void ShakeRefusedByTheRightArrowPlaysTheCardPlainly()
    {
        using var h = new Harness();
        h.Run(Dealt());
        // The refusal sends the clicked 8_100 as bet_type 1, and the popup parent ends empty.
        string output = h.Run("click /Canvas/Game/ObjCard_My/Slot3", "key RightArrow", Popups);
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"8_100\"],\"bet_type\":1}", output);
        Assert.EndsWith("PopupParent @(0,0)\n", output.Replace("\r", ""));
    }

    /// <summary>
    /// A holds three 1s with 1_100 on the floor, and B holds three 3s with 3_5 on the floor.
    /// </summary>
    [Fact]
    public void BombPlaysThreeCardsAndGivesTwoDummiesThatArePlayedLater()
    {
        using var h = new Harness();
        h.Run(Dealt());

        // A click on any month-1 slot sends all three cards at once as bet_type 3. No shake popup
        // opens, even though the hand holds three of a month.
        string sent = h.Run("click /Canvas/Game/ObjCard_My/Slot0", Popups);
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"1_5\",\"1_1\",\"1_1\"],\"bet_type\":3}", sent);
        Assert.DoesNotContain("PopupShakeSelect", sent);

        string bomb = h.Run(Bet(101, "1_5,1_1,1_1", 3), "wait 0.1", "show /Canvas/Game/EffectCanvas", "wait 0.5",
            "show /Canvas/Game/ObjCard_My");
        // The bomb shows a cannon effect under EffectCanvas. After 0.5 seconds, A's hand holds two
        // dummy cards, drawn with sprite card_14_01.
        Assert.Contains("cannon(Clone)", bomb);
        Assert.Equal(2, Count(bomb, "sprite=card_14_01"));
        // The result with bombs 1 raises the counter under MyShake, so a bomb is counted on the
        // same display as a shake.
        string taken = h.Run(BetResult(101, "11_2", "1_5,1_1,1_1,1_100", bombs: 1), "wait 2", "show /Canvas/Game/ObjCard_MyPoint/Gwang",
            "show /Canvas/Game/UpdaterDisplay/MyShake");
        Assert.Contains("sprite=card_01_01", taken);
        Assert.Contains("sprite=shake_count_1", taken);

        // B bombs too and gets his two dummies.
        string enemy = h.Run(EndTurn, "wait 0.5", Bet(202, "3_100,3_1,3_1", 3), "wait 0.8", "show /Canvas/Game/ObjCard_Enemy");
        // B's bomb gives B's closed hand two dummies as well. Dummies show their face even in the
        // enemy hand.
        Assert.Equal(2, Count(enemy, "sprite=card_14_01"));
        // B's turn is finished so that A can play a dummy next.
        h.Run(BetResult(202, "9_1", "3_100,3_1,3_1,3_5"), "wait 2", EndTurn, "wait 0.5");

        // A's dummies sit in slots 7 and 8: one is played as type 5 and leaves the hand.
        string dummy = h.Run("click /Canvas/Game/ObjCard_My/Slot8",
            """server ntCardBet {"mem_id":101,"bet_type":5,"card_id_array":[""]}""", "wait 0.2", "show /Canvas/Game/ObjCard_My");
        // After the bomb A holds 8_100, 8_10, 8_1, 9_10, 10_10, 11_100 and 13_2 in slots 0-6, with
        // the dummies in slots 7 and 8. A dummy is sent with an empty card id and bet_type 5.
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"\"],\"bet_type\":5}", dummy);
        // Once the server confirms, one of the two dummies leaves A's hand.
        Assert.Equal(1, Count(dummy, "sprite=card_14_01"));

        string enemyDummy = h.Run(BetResult(101, "4_5", "4_5,4_10"), "wait 2", EndTurn, "wait 0.5",
            """server ntCardBet {"mem_id":202,"bet_type":5,"card_id_array":[""]}""", "wait 0.2", "show /Canvas/Game/ObjCard_Enemy");
        // B's dummy play takes one of B's two dummies out of the enemy hand in the same way.
        Assert.Equal(1, Count(enemyDummy, "sprite=card_14_01"));
    }

    /// <summary>
    /// A plays 10_10 and B plays 2_1 first, so that B holds a month-2 card in the pee pile that the
    /// bonus can take.
    /// </summary>
    [Fact]
    public void BonusCardDrawsIntoTheHandTakesAPeeFromTheOpponentAndKeepsTheTurn()
    {
        using var h = new Harness();
        h.Run(Dealt());
        // Slot 7 holds 10_10. The two Turn calls finish A's and B's turns without checking them.
        h.Run(Flows.Join(new[] { "click /Canvas/Game/ObjCard_My/Slot7" }, Turn(101, "10_10", "11_2", "10_10,10_5"),
            Turn(202, "2_1", "9_1", "2_1,2_10")));

        // After 10_10 is gone, the bonus 13_2 has moved up to slot 8. It is sent as bet_type 4 and
        // lands in A's pee pile.
        string played = h.Run("click /Canvas/Game/ObjCard_My/Slot8", Bet(101, "13_2", 4), "wait 0.3", "show /Canvas/Game/ObjCard_MyPoint/Pee");
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"13_2\"],\"bet_type\":4}", played);
        Assert.Contains("sprite=card_13_01", played);

        // Take type 4: the flipped 4_5 comes into A's hand, B's 2_1 into A's pile.
        string drawn = h.Run(BetResult(101, "4_5", "", "4", "2_1", score: 1), "wait 1.5", "show /Canvas/Game/ObjCard_My/Slot3",
            "show /Canvas/Game/ObjCard_MyPoint/Pee", "show /Canvas/Game/UpdaterDisplay/MyScore");
        // The flipped 4_5 comes into A's hand sorted by month. After the three month-1 cards in
        // slots 0-2 it takes slot 3.
        Assert.Contains("sprite=card_04_02", drawn);
        // The prefix card_02_0 matches any month-2 sprite, so the check does not depend on which
        // face 2_1 has.
        Assert.Contains("sprite=card_02_0", drawn);
        Assert.Contains("sprite=score_1", drawn);
        // The card taken from B must have left B's pee pile.
        Assert.DoesNotContain("sprite=card_02_0", h.Run("show /Canvas/Game/ObjCard_EnemyPoint/Pee"));

        // After the end of turn it is still A's turn.
        string again = h.Run(EndTurn, "wait 0.5", "click /Canvas/Game/ObjCard_My/Slot3");
        // After the end of turn, A can still play. The click on slot 3 sends the drawn 4_5, which
        // proves A kept the turn.
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"4_5\"],\"bet_type\":1}", again);
    }

    [Fact]
    public void OpponentsBonusCardDrawsClosedTakesMyPeeAndKeepsHisTurn()
    {
        using var h = new Harness();
        h.Run(Dealt());
        // A's turn takes 10_10, 10_5 and the flipped 10_1, so that A has a pee card for B's bonus
        // to take.
        h.Run(Flows.Join(new[] { "click /Canvas/Game/ObjCard_My/Slot7" }, Turn(101, "10_10", "10_1", "10_10,10_5,10_1")));

        string output = h.Run(Bet(202, "13_3", 4), "wait 0.3", BetResult(202, "7_5", "", "4", "10_1"), "wait 1.5",
            "show /Canvas/Game/ObjCard_Enemy", "show /Canvas/Game/ObjCard_EnemyPoint/Pee");
        // B had 10 cards, played the bonus and drew 7_5 closed, so 10 card backs remain.
        Assert.Equal(10, Count(output, "sprite=card_back"));
        Assert.Contains("sprite=card_13_02", output);
        // A's 10_1 appears in B's pee pile next to B's bonus, and the next assert requires that it
        // left A's pile.
        Assert.Contains("sprite=card_10_0", output);
        Assert.DoesNotContain("sprite=card_10_0", h.Run("show /Canvas/Game/ObjCard_MyPoint/Pee"));
        // B keeps the turn after the bonus, so A's click after the end of turn sends no bet.
        Assert.DoesNotContain("emit requestCardBet", h.Run(EndTurn, "wait 0.5", "click /Canvas/Game/ObjCard_My/Slot0"));
    }

    [Fact]
    public void PlayerMovesTheNineToThePee()
    {
        using var h = new Harness();
        h.Run(Dealt());

        // Slot 6 holds 9_10. After the result, PopupNine asks A about the nine, and the end of
        // turn is held back until A answers.
        string popup = h.Run("click /Canvas/Game/ObjCard_My/Slot6", Bet(101, "9_10"), BetResult(101, "9_1", "9_10,9_1", "14"), "wait 1.5", Popups);
        Assert.Contains("PopupNine(Clone)", popup);
        Assert.DoesNotContain("emit requestEndTurn", popup);

        // ButtonYes sends the move and closes the popup.
        string sent = h.Run("click /Canvas/Game/PopupParent/PopupNine(Clone)/ButtonYes", Popups);
        Assert.Contains("emit requestMoveNine {\"b_is_move\":true}", sent);
        Assert.DoesNotContain("PopupNine", sent);

        string moved = h.Run("""server ntMoveNine {"n_id":101,"b_is_move":true,"b_is_go":false,"n_score":2,"n_final_score":2,"big_take_money":0,"array_win_types":[],"array_other_win_types":[]}""",
            "wait 1", "show /Canvas/Game/ObjCard_MyPoint", "show /Canvas/Game/UpdaterDisplay/MyScore");
        // The Ggut group is followed straight by Dan, which means the nine has left it.
        Assert.Contains("Ggut @(-300,-200)\n  Dan", moved.Replace("\r", ""));
        Assert.Contains("sprite=card_09_01", moved);
        Assert.Contains("TextPeeCount @(200,-200) text=\"3\"", moved);
        Assert.Contains("sprite=score_2", moved);
        // requestEndTurn is sent only after the server's ntMoveNine has come.
        Assert.Contains("emit requestEndTurn", moved);
    }

    [Fact]
    public void OpponentsNineShowsTheWaitingPopupAndANineKeptIsLocked()
    {
        using var h = new Harness();
        // The swap gives the nine 9_10 to B, and A holds 9_5 instead.
        h.Run(Dealt(Floor, HandA.Replace("9_10", "9_5"), HandB.Replace("6_5", "9_10")));
        // Slot 7 is still 10_10, because the swap keeps the slot order.
        h.Run(Flows.Join(new[] { "click /Canvas/Game/ObjCard_My/Slot7" }, Turn(101, "10_10", "11_2", "10_10,10_5")));

        string output = h.Run(Bet(202, "9_10"), BetResult(202, "9_1", "9_10,9_1", "14"), "wait 1.5", Popups, "key LeftArrow",
            """server ntMoveNine {"n_id":202,"b_is_move":false,"b_is_go":false,"n_score":0,"n_final_score":0,"big_take_money":0,"array_win_types":[],"array_other_win_types":[]}""",
            "wait 0.5", Popups, "show /Canvas/Game/ObjCard_EnemyPoint/Ggut");
        // B's nine shows A only the waiting popup. A's LeftArrow sends no move request, and the
        // popup appears only once.
        Assert.Contains("PopupNineEnemy(Clone)", output);
        Assert.DoesNotContain("emit requestMoveNine", output);
        Assert.Single(Regex.Matches(output, "PopupNineEnemy"));
        // B kept the nine (b_is_move false), so it stays in B's Ggut drawn with the lock sprite.
        Assert.Contains("sprite=Images/Card/card_09_01_lock", output);
    }

    // A holds all four 1s.
    static string[] ChongTongStart() => Flows.Join(
        Start("2_10,3_5,4_10,5_10,6_10,7_10,10_5,12_100", "1_100,1_5,1_1,1_1,8_100,8_10,9_10,10_10,11_100,13_2", HandB),
        new[] { """server ntChonTongGameEnd {"mem_id":101,"card_id_array":["1_100","1_5","1_1","1_1"]}""", "wait 5" });

    /// <summary>
    /// This is the path of A's chong-tong popup. The Go and Stop tests click its buttons by this
    /// path.
    /// </summary>
    const string ChongTongMy = "/Canvas/Game/PopupParent/PopupChongTongMy(Clone)";

    [Fact]
    public void ChongTongStopWinsTheHand()
    {
        using var h = new Harness();
        // ChongTongStart has already waited out the deal. The popup shows A's four 1s.
        string popup = h.Run(Flows.Join(ChongTongStart(), new[] { Popups, "show /Canvas/Game/ObjCard_My/ArrowList" }));
        Assert.Contains("Card0 @(-90,40) sprite=card_01_01", popup);
        Assert.Contains("Card3 @(90,40) sprite=card_01_04", popup);
        // The hint arrows are hidden while the popup is open. A newline is appended so that
        // ArrowList matches even as the last line of the text.
        Assert.Contains("ArrowList @(0,-300)\n", popup.Replace("\r", "") + "\n");
        Assert.DoesNotContain("Arrow0", popup);

        string sent = h.Run("click " + ChongTongMy + "/ButtonStop", Popups);
        // Stop sends the four cards with is_go false and closes the popup.
        Assert.Contains("emit requestChogTongGo {\"card_id_array\":[\"1_100\",\"1_5\",\"1_1\",\"1_1\"],\"is_go\":false}", sent);
        Assert.DoesNotContain("PopupChongTongMy", sent);

        // The server's stop is followed by the game result. The chong-tong win popup then shows
        // A's name and winnings.
        string win = h.Run("""server ntChongTongGo {"is_go":false}""",
            """server ntGameResult {"array_win_types":[4],"n_nagari_count":0,"userList":[{"n_id":101,"str_nickname":"A","n_score":10,"big_take_money":1000,"big_money":51000,"n_win":4,"n_lose":2,"n_reward":0,"f_key_gauge":0,"f_star_gauge":0,"f_bell_gauge":0,"n_bell_count":0,"n_star_level":0,"b_is_move_nine_ten":false,"n_take_winner_money":0,"n_levelup_jp":0,"n_winner_grade":0,"b_is_game_out":false},{"n_id":202,"str_nickname":"B","n_score":0,"big_take_money":0,"big_money":39000,"n_win":0,"n_lose":1,"n_reward":0,"f_key_gauge":0,"f_star_gauge":0,"f_bell_gauge":0,"n_bell_count":0,"n_star_level":0,"b_is_move_nine_ten":false,"n_take_winner_money":0,"n_levelup_jp":0,"n_winner_grade":0,"b_is_game_out":false}]}""",
            "wait 0.5", Popups, "show /Canvas/Game/TextChat");
        Assert.Contains("emit requestShowGameResult", win);
        Assert.Contains("TextName @(0,-30) text=\"A\"", win);
        Assert.Contains("TextMoney @(0,-60) text=\"+1,000\"", win);
        Assert.Contains("text=\"※ A님 총통승\"", win);
        // The hand ends without a turn being ended.
        Assert.DoesNotContain("emit requestEndTurn", win);

        // OK on the win popup sends requestGameResultEnd. The money display then shows big_money
        // 51000 from the result.
        string end = h.Run("wait 2", "click /Canvas/Game/PopupParent/PopupChongTongWin(Clone)/ButtonOK", Popups,
            "show /Canvas/Game/UpdaterDisplay/TextMyMoney");
        Assert.Contains("emit requestGameResultEnd {\"mem_id\":101}", end);
        Assert.DoesNotContain("PopupChongTongWin", end);
        Assert.Contains("text=\"51,000백만알\"", end);
    }

    [Fact]
    public void ChongTongGoGoesOnWithTheHand()
    {
        using var h = new Harness();
        h.Run(ChongTongStart());
        // Go sends is_go true and closes the popup. The end of turn still waits for the server's
        // reply.
        string sent = h.Run("click " + ChongTongMy + "/ButtonGo", Popups, "wait 1");
        Assert.Contains("emit requestChogTongGo {\"card_id_array\":[\"1_100\",\"1_5\",\"1_1\",\"1_1\"],\"is_go\":true}", sent);
        Assert.DoesNotContain("PopupChongTongMy", sent);
        Assert.DoesNotContain("emit requestEndTurn", sent);

        // After ntChongTongGo the turn opens. Sorted, the four 1s are in slots 0-3, 8_100, 8_10
        // and 9_10 in 4-6, and 10_10 in slot 7.
        string play = h.Run("""server ntChongTongGo {"is_go":true}""", "wait 1", "click /Canvas/Game/ObjCard_My/Slot7");
        Assert.Contains("emit requestEndTurn", play);
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"10_10\"],\"bet_type\":1}", play);
    }
}
