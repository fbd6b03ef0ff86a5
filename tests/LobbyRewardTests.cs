/*
 * Drives the lobby through a Harness: each test builds a fresh one, logs in with the same server
 * login message, then feeds clicks, typing, keys, waits and server messages, and checks the
 * emitted requests and object listings. Run returns only what its own commands printed, so each
 * block of assertions sees just the output of the step before it. Flows supplies longer scripts,
 * such as opening the safe or making a room. Shows and Count from Harness do the line matching.
 * L13 alone also reads the earlier output, because the jackpot change it needs is printed during
 * login.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Harness;

/// <summary>
/// Lobby jobs L8-L13: the safe, the reward, the bell, the key and star, the jackpot winners ticker
/// and the jackpot figure.
/// </summary>
public class LobbyRewardTests
{
    // Star level 12 reads the table entry of level 13: 700 of 1000 is 70 %.
    const string Login = "server responseSocketLogin {\"n_id\":7,\"str_userid\":\"tester\",\"str_nickname\":\"Tester\",\"n_level\":1,\"n_star_level\":12,\"n_sex\":1,\"n_win\":12,\"n_lose\":5,\"n_coffers\":5000,\"n_money\":123456,\"n_reward\":700,\"f_key_gauge\":100,\"f_star_gauge\":700,\"f_bell_gauge\":45.5,\"n_avata\":2,\"n_bell_count\":1,\"b_is_take_key\":1,\"array_level_data\":[{\"level\":12,\"next_exp\":500},{\"level\":13,\"next_exp\":1000}]}";

    const string Safe = "/Canvas/Lobby/PopupSafe";
    /// <summary>
    /// Messages appear as this clone under the lobby; the tests close each one with its ButtonClose
    /// before going on.
    /// </summary>
    const string Message = "/Canvas/Lobby/PopupMessage(Clone)";

    static Harness LoggedIn()
    {
        var h = new Harness();
        // The first wait lets the scene start before the login response arrives, and the second
        // lets the lobby fill from it. Every test therefore starts from money 123,456, safe 5,000
        // and reward 700.
        h.Run("wait 0.5", Login, "wait 2");
        return h;
    }

    [Fact]
    public void L8_SafeOpensMovesMoneyAndListsTheLog()
    {
        using Harness h = LoggedIn();
        // Flows.Join appends the two show commands to the safe-opening script, so one Run sends
        // the password, sees its popup close and lists the safe.
        string output = h.Run(Flows.Join(Flows.OpenSafe, new[] { "show /Canvas/Lobby/PopupSafePW(Clone)", "show " + Safe }));
        Assert.Contains("emit requestConnectCoffer {\"mem_coffer_password\":\"1234\"}", output);
        Assert.Contains("(not shown) /Canvas/Lobby/PopupSafePW(Clone)", output);
        Shows(output, "TextGameMoney", "text=\"123,456\"");
        Shows(output, "TextSafeMoney", "text=\"5,000\"");
        // The total is game money plus safe: 123,456 + 5,000 = 128,456.
        Shows(output, "TextAllMoney", "text=\"128,456\"");

        // Typed deposit.
        output = h.Run("type " + Safe + "/TapMoney/InputMoney 3000", "click " + Safe + "/TapMoney/ButtonInput",
            "server responseCoffersDeposit {\"n_amount\":3000,\"mem_money\":120456,\"mem_coffers\":8000}",
            "wait 0.1", "show " + Message, "show " + Safe + "/TapMoney", "show /Canvas/Lobby/InfoUpdaterLobby/TextMoney");
        // Only the amount is sent; the new balances come back in the server response and are shown
        // from there.
        Assert.Contains("emit requestCoffersDeposit {\"amount\":3000}", output);
        Shows(output, "TextMessage", "text=\"금고에 3,000백만알을 입금 하였습니다.\"");
        // The safe shows 5,000 + 3,000 = 8,000 and game money 123,456 − 3,000 = 120,456, as the
        // response states. The lobby money text gets the same figure with the unit appended.
        Shows(output, "TextSafeMoney", "text=\"8,000\"");
        Shows(output, "TextGameMoney", "text=\"120,456\"");
        Shows(output, "TextMoney", "text=\"120,456백만알\"");

        // Cancel, then a deposit by the quick-add buttons (10 000 + 30 000).
        output = h.Run("click " + Message + "/ButtonClose", "click " + Safe + "/TapMoney/ButtonCancel",
            "click " + Safe + "/TapMoney/Button1", "click " + Safe + "/TapMoney/Button3",
            "show " + Safe + "/TapMoney/InputMoney", "click " + Safe + "/TapMoney/ButtonInput",
            "server responseCoffersDeposit {\"n_amount\":40000,\"mem_money\":80456,\"mem_coffers\":48000}", "wait 0.1");
        // The quick-add buttons add to the field rather than replace it: 10,000 then 30,000 gives
        // 40000, written without grouping.
        Shows(output, "InputMoney", "input=\"40000\"");
        Assert.Contains("emit requestCoffersDeposit {\"amount\":40000}", output);

        // Typed withdraw.
        output = h.Run("click " + Message + "/ButtonClose",
            "type " + Safe + "/TapMoney/InputMoney 8000", "click " + Safe + "/TapMoney/ButtonOutput",
            "server responseCoffersWithDraw {\"n_amount\":8000,\"mem_money\":88456,\"mem_coffers\":40000}",
            "wait 0.1", "show " + Message, "show " + Safe + "/TapMoney");
        Assert.Contains("emit requestCoffersWithDraw {\"amount\":8000}", output);
        Shows(output, "TextMessage", "text=\"금고에 8,000백만알을 출금 하였습니다.\"");
        // After 80,456 + 8,000 = 88,456 and 48,000 − 8,000 = 40,000, the total is still 128,456,
        // since money only moved between the two.
        Shows(output, "TextGameMoney", "text=\"88,456\"");
        Shows(output, "TextSafeMoney", "text=\"40,000\"");
        Shows(output, "TextAllMoney", "text=\"128,456\"");

        // All in, all out: the whole balance is asked for.
        output = h.Run("click " + Message + "/ButtonClose",
            "click " + Safe + "/TapMoney/ButtonAllInput", "click " + Safe + "/TapMoney/ButtonAllOutput");
        // No server response comes between the two clicks. All-in therefore asks for the whole
        // game money of 88,456, and all-out for the whole safe of 40,000.
        Assert.Contains("emit requestCoffersDeposit {\"amount\":88456}", output);
        Assert.Contains("emit requestCoffersWithDraw {\"amount\":40000}", output);

        // Log tab: six rows, one past the five shown, so the list scrolls by one row of 22.
        output = h.Run("click " + Safe + "/ButtonTapLog",
            "server responseCoffersLog {\"logData\":[{\"mem_coffers\":100,\"mem_is_input\":1,\"mem_datetime\":\"2024-01-01\"},{\"mem_coffers\":2000,\"mem_is_input\":0,\"mem_datetime\":\"2024-01-02\"},{\"mem_coffers\":3,\"mem_is_input\":0,\"mem_datetime\":\"2024-01-03\"},{\"mem_coffers\":4,\"mem_is_input\":0,\"mem_datetime\":\"2024-01-04\"},{\"mem_coffers\":5,\"mem_is_input\":0,\"mem_datetime\":\"2024-01-05\"},{\"mem_coffers\":6,\"mem_is_input\":1,\"mem_datetime\":\"2024-01-06\"}]}",
            "wait 0.1", "click " + Safe + "/TapLog/Scroll/ButtonScrollDown", "wait 0.1", "show " + Safe);
        // Switching to the log tab requests the log and hides the money tab.
        Assert.Contains("emit requestCoffersLog", output);
        Assert.DoesNotContain("  TapMoney @", output);
        Assert.Equal(6, Regex.Matches(output, "SafeLog\\(Clone\\)").Count);
        // The mem_is_input flag picks one of two type texts, and the amount gets grouping and the
        // unit, so 2000 becomes 2,000.
        Assert.Matches("TextDate .*\"2024-01-01\"\\s+TextMoney .*\"100백만알\"\\s+TextType .*\"출금\"", output);
        Assert.Matches("TextDate .*\"2024-01-02\"\\s+TextMoney .*\"2,000백만알\"\\s+TextType .*\"입금\"", output);
        Shows(output, "ScrollView", "@(0,22)");
        // One extra row is the whole scroll range, so a single step takes the scrollbar to its
        // end.
        Shows(output, "Scrollbar", "value=1");
    }

    /// <summary>
    /// Covers the refusals: a wrong password, zero amounts caught before sending, and server error
    /// codes shown as messages without changing the balances.
    /// </summary>
    [Fact]
    public void L8_SafeRefusesWhatItsCodeChecks()
    {
        using Harness h = LoggedIn();
        // Wrong password (Return sends): the message, the password popup stays.
        string output = h.Run("click /Canvas/Lobby/ButtonSafe", "type /Canvas/Lobby/PopupSafePW(Clone)/InputPW 9999",
            "key Return", "server responseError {\"ret_code\":-12}", "wait 0.1",
            "show " + Message, "show /Canvas/Lobby/PopupSafePW(Clone)");
        // The password is sent as typed, as a string, and the server's ret_code -12 becomes the
        // password message.
        Assert.Contains("emit requestConnectCoffer {\"mem_coffer_password\":\"9999\"}", output);
        Shows(output, "TextMessage", "text=\"금고 비번이 틀립니다.\"");
        // The field still holds 9999, so the password popup is still open for a second try.
        Shows(output, "InputPW", "input=\"9999\"");
        // The correct password and a connect response open the safe with the login balances.
        h.Run("click " + Message + "/ButtonClose", "type /Canvas/Lobby/PopupSafePW(Clone)/InputPW 1234",
            "click /Canvas/Lobby/PopupSafePW(Clone)/ButtonYes",
            "server responseConnectCoffer {\"mem_conn_coffer\":true,\"mem_coffers\":5000,\"mem_money\":123456}", "wait 0.1");

        // Zero amount: nothing typed, or cancel (which writes 0); nothing is sent.
        output = h.Run("click " + Safe + "/TapMoney/ButtonInput", "show " + Safe + "/PopupMessage(Clone)",
            "click " + Safe + "/PopupMessage(Clone)/ButtonClose",
            "type " + Safe + "/TapMoney/InputMoney 500", "click " + Safe + "/TapMoney/ButtonCancel",
            "click " + Safe + "/TapMoney/ButtonOutput", "show " + Safe + "/PopupMessage(Clone)",
            "click " + Safe + "/PopupMessage(Clone)/ButtonClose");
        // Cancel writes 0 into the field, so the withdraw after it also finds zero. Neither zero
        // amount reaches the server.
        Shows(output, "TextMessage", "text=\"0 백만알을 입금할 수는 없습니다.\"");
        Shows(output, "TextMessage", "text=\"0 백만알을 출금할 수는 없습니다.\"");
        Assert.DoesNotContain("emit", output);

        // The server refuses: more than the game money (-7), more than the safe (-9).
        output = h.Run("type " + Safe + "/TapMoney/InputMoney 999999", "click " + Safe + "/TapMoney/ButtonInput",
            "server responseError {\"ret_code\":-7}", "wait 0.1", "show " + Message, "click " + Message + "/ButtonClose",
            "click " + Safe + "/TapMoney/ButtonOutput",
            "server responseError {\"ret_code\":-9}", "wait 0.1", "show " + Message, "click " + Message + "/ButtonClose",
            "show " + Safe + "/TapMoney/TextSafeMoney");
        Shows(output, "TextMessage", "text=\"입금 하려는 금액이 게임 머니보다 많습니다.\"");
        Shows(output, "TextMessage", "text=\"출금 하려는 금액이 금고 머니보다 많습니다.\"");
        // Both refusals leave the safe at 5,000.
        Shows(output, "TextSafeMoney", "text=\"5,000\"");

        // All out of an empty safe sends nothing.
        output = h.Run("click " + Safe + "/TapMoney/ButtonAllOutput",
            "server responseCoffersWithDraw {\"n_amount\":5000,\"mem_money\":128456,\"mem_coffers\":0}", "wait 0.1",
            "click " + Message + "/ButtonClose", "click " + Safe + "/TapMoney/ButtonAllOutput");
        // The first all-out sends 5,000, and the response empties the safe. The second finds 0 and
        // sends nothing, so exactly one request appears.
        Assert.Single(Regex.Matches(output, "emit requestCoffersWithDraw"));
    }

    [Fact]
    public void L9_RewardIsUsedAndItsLogListed()
    {
        using Harness h = LoggedIn();
        string output = h.Run("click /Canvas/Lobby/ButtonReward", "show /Canvas/Lobby/PopupReward");
        Shows(output, "TextGameMoney", "text=\"123,456\"");
        Shows(output, "TextRewardMoney", "text=\"700\"");
        // The amount to use starts as the whole reward of 700.
        Shows(output, "TextUseMoney", "text=\"700\"");

        output = h.Run("click /Canvas/Lobby/PopupReward/TapUse/ButtonUse",
            "server responseUseReward {\"mem_reward\":0,\"mem_money\":124156}", "wait 0.1",
            "show " + Message, "show /Canvas/Lobby/PopupReward", "show /Canvas/Lobby/InfoUpdaterLobby");
        Assert.Contains("emit requestUseReward {\"amount\":700}", output);
        // The message joins the used 700 with the new money, 123,456 + 700 = 124,156.
        Shows(output, "TextMessage", "text=\"리워드금액 700백만알을 사용해서 \\n124,156백만알이 되셨습니다.\"");
        Shows(output, "TextRewardMoney", "text=\"0\"");
        Shows(output, "TextMoney", "text=\"124,156백만알\"");
        // The lobby reward text follows the response's mem_reward of 0.
        Shows(output, "TextReward", "text=\"0\"");

        // With no reward left the Use button takes no clicks.
        output = h.Run("click " + Message + "/ButtonClose", "click /Canvas/Lobby/PopupReward/TapUse/ButtonUse");
        Assert.DoesNotContain("emit", output);

        output = h.Run("click /Canvas/Lobby/PopupReward/ButtonTapList",
            "server responseRewardLog {\"logData\":[{\"mem_reward_money\":700,\"mem_addDate\":\"2024-02-02\"},{\"mem_reward_money\":1500,\"mem_addDate\":\"2024-02-03\"},{\"mem_reward_money\":30,\"mem_addDate\":\"2024-02-04\"}]}",
            "wait 0.1", "show /Canvas/Lobby/PopupReward");
        Assert.Contains("emit requestRewardLog", output);
        // The list tab hides the use tab, and each log entry becomes one row.
        Assert.DoesNotContain("  TapUse @", output);
        Assert.Equal(3, Regex.Matches(output, "RewardLog\\(Clone\\)").Count);
        Assert.Matches("TextDate .*\"2024-02-03\"\\s+TextMoney .*\"1,500백만알\"", output);
        Assert.Matches("TextDate .*\"2024-02-04\"\\s+TextMoney .*\"30백만알\"", output);
    }

    [Fact]
    public void L10_BellIsClaimedWhileThereAreBells()
    {
        using Harness h = LoggedIn();
        string output = h.Run("hover /Canvas/Lobby/ObjectBell on", "wait 0.1", "show /Canvas/Lobby/ObjectBell",
            "press /Canvas/Lobby/ObjectBell down", "show /Canvas/Lobby/ObjectBell", "press /Canvas/Lobby/ObjectBell up");
        // Hover and press swap the bell sprite. The frame is listed while a bell is left, here the
        // one bell from the login.
        Shows(output, "ObjectBell", "sprite=bell_over");
        Shows(output, "ObjectBell", "sprite=bell_click");
        Shows(output, "Frame", "sprite=bell_frame");
        Shows(output, "TextCount", "text=\"1\"");
        // The login bell gauge of 45.5 appears as fill 0.46 and as 45.50% with two decimals.
        Shows(output, "Gage", "fill=0.46");
        Shows(output, "TextPercent", "text=\"종 잭팟 신청 가능(45.50%)\"");

        output = h.Run("click /Canvas/Lobby/ObjectBell",
            "server responseGetJackpot {\"n_type\":0,\"big_money\":200000,\"n_bell_count\":0,\"f_key_gauge\":100,\"n_take_money\":75000,\"f_bell_gauge\":10}",
            "wait 0.5", "show /Canvas/Lobby/Animation_Bell(Clone)", "show /Canvas/Lobby/ObjectBell",
            "show /Canvas/Lobby/InfoUpdaterLobby/TextMoney");
        // A bell claim is jackpot type 0; the key claim in L11 is type 1.
        Assert.Contains("emit requestGetJackpot {\"n_type\":0}", output);
        Shows(output, "TextMoney", "text=\"75,000백만알\"");
        // The response's two sums, 75,000 and 200,000, each appear in a TextMoney line.
        Shows(output, "TextMoney", "text=\"200,000백만알\"");
        Shows(output, "TextCount", "text=\"0\"");
        // The new gauge of 10 gives fill 0.1 and a different percent text, since no bell is left.
        Shows(output, "Gage", "fill=0.1");
        Shows(output, "TextPercent", "text=\"베팅 달성시 잭팟 신청(10.00%)\"");
        // With n_bell_count 0 the frame is no longer listed.
        Assert.DoesNotContain("Frame", output);

        // No bell left: nothing is sent; the animation has ended by itself.
        output = h.Run("click /Canvas/Lobby/ObjectBell", "wait 7", "show /Canvas/Lobby/Animation_Bell(Clone)");
        Assert.DoesNotContain("emit requestGetJackpot", output);
        // After 7 seconds the animation clone is hidden, with no command closing it.
        Assert.Contains("(not shown) /Canvas/Lobby/Animation_Bell(Clone)", output);
    }

    [Fact]
    public void L11_KeyIsTakenWhenFullAndStarShowsItsLevel()
    {
        using Harness h = LoggedIn();
        string output = h.Run("hover /Canvas/Lobby/ObjectStar on", "hover /Canvas/Lobby/ObjectKey2 on", "wait 0.1",
            "show /Canvas/Lobby/ObjectKey", "show /Canvas/Lobby/ObjectStar", "show /Canvas/Lobby/ObjectKey2");
        // The key gauge of 100 from the login counts as full: the get button shows, and every key
        // is drawn as a sprite, none as a partial fill.
        Shows(output, "ButtonGet", "sprite=key_get");
        Shows(output, "Key4", "sprite=key_4");
        Assert.DoesNotMatch("Key\\d @.*fill=", output);
        // Star level 12 is spelled by two digit sprites, 1 and 2.
        Shows(output, "Star2_1", "sprite=star_num_1");
        Shows(output, "Star2_2", "sprite=star_num_2");
        Assert.DoesNotMatch("Star3 @.*fill=", output);
        // The 70 % fits five stars of 20 each: Star1 to Star3 full with no fill, Star4 at 10 of 20
        // = 0.5, and Star5 at 0.
        Shows(output, "Star4", "fill=0.5");
        Shows(output, "Star5", "fill=0");
        Shows(output, "TextPercent1", "text=\"게이지 이벤트 : 12단계\"");
        Shows(output, "TextPercent2", "text=\"게이지 베팅액 달성시 잭팟(70.00%)\"");
        Shows(output, "Text2", "text=\"게이지 베팅액 달성시 잭팟\"");

        output = h.Run("click /Canvas/Lobby/ObjectKey/ButtonGet",
            "server responseGetJackpot {\"n_type\":1,\"big_money\":300000,\"n_bell_count\":1,\"f_key_gauge\":60,\"n_take_money\":90000,\"f_bell_gauge\":45.5}",
            "hover /Canvas/Lobby/ObjectKey on", "wait 0.1",
            "show /Canvas/Lobby/Animation_Key(Clone)", "show /Canvas/Lobby/ObjectKey");
        Assert.Contains("emit requestGetJackpot {\"n_type\":1}", output);
        Shows(output, "TextMoney", "text=\"90,000백만알\"");
        // The new key gauge of 60 fits four keys of 25 each: Key1 and Key2 full, Key3 at 10 of 25
        // = 0.4, and Key4 at 0.
        Shows(output, "Key2", "sprite=key_2");
        Shows(output, "Key3", "fill=0.4");
        Shows(output, "Key4", "fill=0");
        // Once the key is taken, the popup shows the taken sprite and the get button is gone.
        Shows(output, "Popup2", "sprite=key_popup_taken");
        Assert.DoesNotContain("ButtonGet", output);
    }

    [Fact]
    public void L12_WinnersTickerSkipsTheComputerAndZeroAmounts()
    {
        using Harness h = LoggedIn();
        // Four notices arrive in order. The first is dropped for its user name and the second for
        // its zero money, so Winner is the first entry shown.
        string output = h.Run(
            "server ntJackpotReset {\"str_jackpot_user_name\":\"컴퓨터\",\"n_jackpot_money\":9000,\"prevMoney\":0,\"currentMoney\":0}",
            "server ntJackpotReset {\"str_jackpot_user_name\":\"Zero\",\"n_jackpot_money\":0,\"prevMoney\":0,\"currentMoney\":0}",
            "server ntJackpotReset {\"str_jackpot_user_name\":\"Winner\",\"n_jackpot_money\":5000,\"prevMoney\":0,\"currentMoney\":0}",
            "server ntJackpotReset {\"str_jackpot_user_name\":\"Second\",\"n_jackpot_money\":1234567,\"prevMoney\":0,\"currentMoney\":0}",
            "wait 0.5", "show /Canvas/Lobby/TextJackpotWinner",
            "wait 4", "show /Canvas/Lobby/TextJackpotWinner",
            "wait 5", "show /Canvas/Lobby/TextJackpotWinner");
        // Only the ticker's own line starts at column 0, one per show.
        string[] shown = output.Split('\n').Where(l => l.StartsWith("TextJackpotWinner")).ToArray();
        Assert.Contains("text=\"Winner님   5,000백만알\"", shown[0]);
        // At 4.5 s the first entry is only partly shown, cut off inside the unit text. By 9.5 s
        // the second entry has taken its place.
        Assert.Contains("text=\"Winner님   5,000백\"", shown[1]);
        Assert.Contains("text=\"Second님   1,234,567백만알\"", shown[2]);
        Assert.DoesNotContain("컴퓨터님", output);
        Assert.DoesNotContain("Zero님", output);
    }

    /// <summary>The figure the digit sprites spell, the last digit on Digit01.</summary>
    static long Figure(string output)
    {
        // Matches come in listing order from Digit01 up, so they are reversed to put the highest
        // digit first. For example, Digit01=7 and Digit02=3 give "37".
        string digits = string.Concat(Regex.Matches(output, "Digit\\d\\d .*sprite=jackpot_num_(\\d)").Select(m => m.Groups[1].Value).Reverse());
        return long.Parse(digits);
    }

    [Fact]
    public void L13_JackpotFigureShowsInLobbyAndGame()
    {
        using Harness h = LoggedIn();
        // The change line is printed during login, so the earlier output is joined to the new
        // listing.
        string output = h.Output + h.Run("show /Canvas/Lobby/ObjectJackpotMoney");
        Match change = Regex.Match(output, "상단 잭팟금액 변경 : (\\d+) => (\\d+)");
        long from = long.Parse(change.Groups[1].Value), to = long.Parse(change.Groups[2].Value);
        // LastIndexOf takes the final listing, so the figure comes from the show just run.
        long lobby = Figure(output.Substring(output.LastIndexOf("ObjectJackpotMoney")));
        // Min and Max accept a figure anywhere between the two values of the change, whichever of
        // them is larger.
        Assert.InRange(lobby, System.Math.Min(from, to), System.Math.Max(from, to));

        // The game room has its own jackpot figure, checked against the same range.
        output = h.Run(Flows.Join(Flows.MakeRoom, new[] { "show /Canvas/Game/ObjectJackpotMoney" }));
        long game = Figure(output.Substring(output.LastIndexOf("ObjectJackpotMoney")));
        Assert.InRange(game, System.Math.Min(from, to), System.Math.Max(from, to));
    }
}
