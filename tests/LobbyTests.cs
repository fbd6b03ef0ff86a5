/*
 * Drives the lobby through a Harness with text commands such as wait, click, press, drag, hover,
 * type and show, plus "server name json" lines that feed it server messages, and checks the text
 * that comes back. That text holds emitted requests, object names with positions, texts and
 * sprites, and "(not shown)" for hidden objects. Each test builds its own Harness in a using
 * block, so no state carries from one test to the next. Most tests start with Flows.Login and then
 * push server messages or input to reach the case they check.
 */
using Xunit;

/// <summary>
/// Lobby jobs L1-L7, L16, L20 and L24-L26: log in, player list, room list, channels, making and
/// joining a room, the server's not-money popup, pushed money, the sound toggle, dragging a popup,
/// the scrollbar handles and the difficulty icon's popup.
/// </summary>
public class LobbyTests
{
    const string Lobby = "/Canvas/Lobby";
    const string Players = "/Canvas/Lobby/ObjectPlayerList";
    /// <summary>
    /// Eight players are two more than the six rows the list holds, so the list must scroll. Only
    /// a2 has a four-digit amount, 2000, which lets the separator check find its row.
    /// </summary>
    const string EightPlayers = "server responseUserList {\"userList\":[{\"mem_nickname\":\"a1\",\"mem_money\":\"1\"},{\"mem_nickname\":\"a2\",\"mem_money\":\"2000\"},{\"mem_nickname\":\"a3\",\"mem_money\":\"3\"},{\"mem_nickname\":\"a4\",\"mem_money\":\"4\"},{\"mem_nickname\":\"a5\",\"mem_money\":\"5\"},{\"mem_nickname\":\"a6\",\"mem_money\":\"6\"},{\"mem_nickname\":\"a7\",\"mem_money\":\"7\"},{\"mem_nickname\":\"a8\",\"mem_money\":\"8\"}]}";

    [Fact]
    public void StartLogsInAndFillsTheLobby()
    {
        using (var h = new Harness())
        {
            // Waiting half a second lets start-up send its login before Output is read. Output
            // collects what was emitted, while Run returns only the text of its own commands.
            h.Run("wait 0.5");
            // With no argument the harness logs in with these credentials, and n_room_type is 1
            // when no fourth argument part is given.
            Assert.Contains("emit requestSocketLogin {\"str_userid\":\"tester\",\"str_password\":\"secret\",\"n_room_type\":1}", h.Output);
            // Carriage returns are stripped so the "\n" in the expected text matches on any
            // platform. The black screen stays up until the login reply arrives.
            Assert.Equal("BlackScreen @(0,0)\n", h.Run("show /Canvas/BlackScreen").Replace("\r", ""));

            // Two seconds after the login reply, the lobby has asked for the user list and the
            // jackpot and has taken the black screen down. One Run shows the info panel and the
            // black screen after that.
            string output = h.Run(Flows.LoginReply, "wait 2", "show " + Lobby + "/InfoUpdaterLobby", "show /Canvas/BlackScreen");
            Assert.Contains("emit requestUserList", output);
            Assert.Contains("emit requestJackpotMoney", output);
            Assert.Contains("TextID @(0,0) text=\"A\"", output);
            // Money is formatted with thousands separators and the unit suffix, for example 50000
            // becomes "50,000" followed by the suffix.
            Assert.Contains("TextMoney @(0,0) text=\"50,000백만알\"", output);
            Assert.Contains("TextReward @(0,0) text=\"700\"", output);
            Assert.Contains("text=\"5전\"", output);
            Assert.Contains("text=\"3승\"", output);
            Assert.Contains("text=\"2패\"", output);
            Assert.Contains("ObjectAvatar @(0,0) sprite=avatar_1", output);
            Assert.Contains("(not shown) /Canvas/BlackScreen", output);
        }

        // Fewer than three argument parts: the placeholder login.
        using (var h = new Harness("game:tester"))
        {
            h.Run("wait 0.5");
            Assert.Contains("emit requestSocketLogin {\"str_userid\":\"USER_ID_PLACEHOLDER\",\"str_password\":\"PASSWORD_PLACEHOLDER\",\"n_room_type\":1}", h.Output);
        }
    }

    [Fact]
    public void PlayerListShowsRowsScrollsAndRefreshes()
    {
        // The using declaration disposes the harness when the method ends, the same as the block
        // form above.
        using var h = new Harness();
        h.Run(Flows.Login);
        // Every row's texts report the same position, (0,29), so rows are picked out by their text
        // and not by where they sit.
        string output = h.Run(EightPlayers, "wait 0.1", "show " + Players);
        Assert.Contains("TextName @(0,29) text=\"a1\"", output);
        // The 2000 sent for a2 is shown as "2,000" with the unit suffix.
        Assert.Contains("TextMoney @(0,29) text=\"2,000백만알\"", output);
        Assert.Contains("TextName @(0,29) text=\"a8\"", output);

        output = h.Run("click " + Players + "/ButtonScrollDown", "wait 0.1", "show " + Players + "/ScrollView");
        // One click on the down button moves the scroll view to y=56.
        Assert.StartsWith("ScrollView @(0,56)", output);

        // Dragging the scrollbar to its bottom shows the last rows.
        output = h.Run("press " + Players + "/Scrollbar down", "drag " + Players + "/Scrollbar 0 -81", "wait 0.1",
            "press " + Players + "/Scrollbar up", "wait 0.1", "show " + Players + "/ScrollView", "show " + Players + "/Scrollbar");
        // Pressing the scrollbar, dragging it 81 units down and releasing it leaves the view at
        // y=83, and the bar's value reads 1 at the bottom.
        Assert.StartsWith("ScrollView @(0,83)", output);
        Assert.Contains("Scrollbar @(0,0) value=1", output);

        // The list asks for itself again within ten seconds, with no input.
        Assert.Contains("emit requestUserList", h.Run("wait 10"));

        // Six players fill the list exactly: nothing to scroll, the scrollbar stays at the top.
        string six = EightPlayers.Replace(",{\"mem_nickname\":\"a7\",\"mem_money\":\"7\"},{\"mem_nickname\":\"a8\",\"mem_money\":\"8\"}", "");
        // Removing a7 and a8 leaves six players, which fill the list exactly, so the bar's value
        // is 0.
        Assert.Contains("Scrollbar @(0,0) value=0\n", h.Run(six, "wait 0.1", "show " + Players + "/Scrollbar").Replace("\r", ""));
    }

    [Fact]
    public void RoomListHasTwoViewsWithTabsAndScrolling()
    {
        const string Rooms = "/Canvas/Lobby/ObjectRoomManager";
        using var h = new Harness();
        h.Run(Flows.Login);
        // After one scroll-down on view A, a row of type A sits at y=195. View B is not drawn at
        // all while view A is active.
        string output = h.Run("click " + Rooms + "/ObjectRoomListA/ButtonScrollDown", "wait 0.1", "show " + Rooms);
        Assert.Contains("ObjectRoomTypeA(Clone) @(0,195)", output);
        Assert.Matches("TextStakes @\\(0,195\\) text=\"\\d+\"", output);
        Assert.DoesNotContain("ObjectRoomListB", output);

        // ButtonRoomB switches to view B, and ScrollBack returns that list to its start before it
        // is shown.
        output = h.Run("click " + Rooms + "/ButtonRoomB", "click " + Rooms + "/ObjectRoomListB/ScrollBack", "wait 0.1", "show " + Rooms);
        Assert.DoesNotContain("ObjectRoomListA", output);
        Assert.Contains("ObjectRoomTypeB(Clone) @(0,437)", output);
        Assert.Matches("TextStakes @\\(0,437\\) text=\"\\d+ 백만알\"", output);
        Assert.Contains("TextUserCount @(0,437) text=\"2/2\"", output);
        // Rooms start full: no row waits for its first change to show its seats.
        Assert.DoesNotMatch("TextUserCount @\\([^)]*\\) text=\"\"", output);

        output = h.Run("click " + Rooms + "/ButtonRoomA", "press " + Rooms + "/ObjectRoomListA/Scrollbar down",
            "drag " + Rooms + "/ObjectRoomListA/Scrollbar 0 -166", "wait 0.1", "press " + Rooms + "/ObjectRoomListA/Scrollbar up",
            "wait 0.1", "show " + Rooms + "/ObjectRoomListA/Scrollbar", "show " + Rooms + "/ObjectRoomListA/ScrollView");
        Assert.StartsWith("Scrollbar @(0,0) value=1", output);
        // At the bottom the last line of four rooms shows as the lower of the two visible lines.
        int lines = UnityEngine.GameObject.Find(Rooms + "/ObjectRoomListA/ScrollView/Contents").transform.childCount / 4;
        // Worked through: with 6 lines the view sits at 29 + (6 - 2) * 166 = 693, which leaves the
        // last line as the lower of the two visible lines.
        Assert.Contains("ScrollView @(0," + (29 + (lines - 2) * 166) + ")", output);
    }

    [Fact]
    public void FourthArgumentSetsChannelsRoomTypeAndSprite()
    {
        using (var h = new Harness("game:tester:secret:1"))
        {
            // Flows.Join runs the login and the extra show commands in one call, so both shows
            // come after the lobby is filled.
            string output = h.Run(Flows.Join(Flows.Login, new[] { "show " + Lobby + "/ObjectChannel", "show /Canvas/TitleBar/ObjectDifficult" }));
            // Fourth part 1 gives the 3000 channel and the gosu sprite.
            Assert.Contains("Channel3000 @(0,0) sprite=channel_3000", output);
            Assert.Contains("ObjectDifficult @(0,0) sprite=difficult_gosu", output);
        }
        using (var h = new Harness("game:tester:secret:0"))
        {
            string output = h.Run(Flows.Join(Flows.Login, new[] { "show " + Lobby + "/ObjectChannel", "show /Canvas/TitleBar/ObjectDifficult" }));
            // Fourth part 0 is sent as n_room_type 0. It swaps the channel set so that 100 exists
            // and 200 does not, and it shows the hasu sprite.
            Assert.Contains("\"n_room_type\":0}", h.Output);
            Assert.Contains("Channel100 @(0,0) sprite=channel_100", output);
            Assert.DoesNotContain("Channel200", output);
            Assert.Contains("ObjectDifficult @(0,0) sprite=difficult_hasu", output);
        }
    }

    [Fact]
    public void MakeRoomChecksMoneySendsAndEntersTheGame()
    {
        const string Popup = "/Canvas/Lobby/PopupRoomMake(Clone)";
        using var h = new Harness();
        h.Run(Flows.Login);
        string output = h.Run("click " + Lobby + "/ButtonRoomMake", "show " + Popup);
        Assert.Contains("TextMaxMoney @(0,0) text=\"20,000\"", output);
        // Stake 200 is the one selected when the popup opens.
        Assert.Contains("Button200 @(0,0) sprite=stake_select\n", output.Replace("\r", ""));

        // Stake 3000 needs 300,000: refused with a message, nothing sent, the popup stays.
        output = h.Run("click " + Popup + "/Button3000", "click " + Popup + "/ButtonMake", "show " + Lobby + "/PopupMessage(Clone)");
        Assert.Contains("text=\"게임 머니가 부족합니다.\\n\\n300,000백만알 이상 이용 가능합니다.\"", output);
        Assert.DoesNotContain("emit", output);

        output = h.Run("click " + Lobby + "/PopupMessage(Clone)/ButtonClose", "click " + Popup + "/Button500",
            "type " + Popup + "/InputRoomName my room", "click " + Popup + "/ButtonMake", "show " + Popup);
        // Stake 500 is sent with admission_game_money 50000, again 100 times the stake. The popup
        // closes once the request is sent.
        Assert.Contains("emit requestCreateRoom {\"room_type\":1,\"name\":\"my room\",\"stakes\":500,\"admission_game_money\":50000}", output);
        Assert.Contains("(not shown) " + Popup, output);

        // The server's create reply moves the player into the game. After two seconds the lobby is
        // hidden and the practice button shows.
        output = h.Run("server responseCreateRoom {\"uuid\":\"r1\",\"stakes\":500,\"admission_game_money\":50000,\"name\":\"my room\",\"room_type\":1}",
            "wait 2", "show " + Lobby, "show /Canvas/Game/ButtonPractice");
        Assert.Contains("(not shown) " + Lobby, output);
        Assert.Contains("ButtonPractice @(0,0) sprite=btn_practice", output);
    }

    [Fact]
    public void ChannelQuickJoinChecksTheStakeAndMinus6CreatesARoom()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        // The pushed money of 150 is below the 200 stake, so the channel refuses locally and no
        // join is sent.
        string output = h.Run("server ntPushGameMoney {\"n_game_money\":150}", "click " + Lobby + "/ObjectChannel/Channel200",
            "show " + Lobby + "/PopupMessage(Clone)");
        Assert.Contains("text=\"게임 머니가 부족합니다.\\n\\n엔티 200백만알 이상 이용 가능합니다.\"", output);
        Assert.DoesNotContain("emit", output);

        // Channel10 asks to join with an empty uuid. Error -6 from the server then makes the
        // client create a room at stake 10 with admission 30, and the create reply enters the
        // game.
        output = h.Run("click " + Lobby + "/PopupMessage(Clone)/ButtonClose", "click " + Lobby + "/ObjectChannel/Channel10",
            "server responseError {\"ret_code\":-6}",
            "server responseCreateRoom {\"uuid\":\"r2\",\"stakes\":10,\"admission_game_money\":30,\"name\":\"\",\"room_type\":1}",
            "wait 2", "show " + Lobby, "show /Canvas/Game/ButtonPractice");
        Assert.Contains("emit requestJoinRoom {\"n_room_type\":1,\"n_stakes\":10,\"str_uuid\":\"\"}", output);
        Assert.Contains("emit requestCreateRoom {\"room_type\":1,\"name\":\"\",\"stakes\":10,\"admission_game_money\":30}", output);
        Assert.Contains("(not shown) " + Lobby, output);
        Assert.Contains("ButtonPractice @(0,0) sprite=btn_practice", output);
    }

    [Fact]
    public void RoomTypeZeroListsTheBotAndBlocksStakes10And100()
    {
        using var h = new Harness("game:tester:secret:0");
        h.Run(Flows.Login);
        // Under room type 0 the server's eight players are ignored. The list shows the bot and the
        // player's own name A, which fit without a scrollbar.
        string output = h.Run(EightPlayers, "wait 0.1", "show " + Players);
        Assert.Contains("TextName @(0,29) text=\"T070-1234-5678\"", output);
        Assert.Contains("TextMoney @(0,29) text=\"50,000백만알\"", output);
        Assert.Contains("TextName @(0,29) text=\"A\"", output);
        Assert.DoesNotContain("text=\"a1\"", output);
        Assert.DoesNotContain("Scrollbar", output);

        // Stake 10 opens the money-excess popup and stake 100 opens the check popup. Neither sends
        // a request.
        output = h.Run("click " + Lobby + "/ObjectChannel/Channel10", "show " + Lobby + "/PopupMoneyExcess(Clone)",
            "click " + Lobby + "/PopupMoneyExcess(Clone)/ButtonOK", "click " + Lobby + "/ObjectChannel/Channel100",
            "show " + Lobby + "/PopupCheckSev(Clone)");
        Assert.StartsWith("PopupMoneyExcess(Clone)", output);
        Assert.Contains("\nPopupCheckSev(Clone)", output);
        Assert.DoesNotContain("emit", output);
    }

    [Fact]
    public void NotMoneyPopupExits()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        // Error code 2 opens a popup at the scene root, not under the lobby. Its OK button sends
        // requestExit and quits the application.
        string output = h.Run("server responseError {\"ret_code\":2}", "show /PopupNotMoney(Clone)", "click /PopupNotMoney(Clone)/ButtonOK");
        Assert.Contains("PopupNotMoney(Clone) @(0,0)", output);
        Assert.Contains("emit requestExit", output);
        Assert.True(h.HasQuit);
    }

    [Fact]
    public void PushedMoneyIsShown()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        string output = h.Run("server ntPushGameMoney {\"n_game_money\":999}", "show " + Lobby + "/InfoUpdaterLobby/TextMoney",
            "server ntPushGameMoney {\"n_game_money\":-5}", "show " + Lobby + "/InfoUpdaterLobby/TextMoney");
        // An amount below 1,000 shows no separator.
        Assert.Contains("TextMoney @(0,0) text=\"999백만알\"", output);
        // Negative money is shown as 0.
        Assert.Contains("TextMoney @(0,0) text=\"0백만알\"", output);
    }

    [Fact]
    public void SoundToggleSwapsButtonsAndMutesEffects()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        // Sound starts on, with ButtonSoundOn hidden. Clicking ButtonSoundOff hides that button
        // and shows ButtonSoundOn, mutes the BGM and sets effect volumes to 0. The hover checks
        // that the button_over effect is at volume 0.
        string output = h.Run("show " + Lobby + "/ButtonSoundOn", "click " + Lobby + "/ButtonSoundOff", "hover " + Lobby + "/ButtonRoomMake on",
            "show " + Lobby + "/ButtonSoundOff", "show " + Lobby + "/ButtonSoundOn", "show /SoundManager");
        Assert.Contains("(not shown) " + Lobby + "/ButtonSoundOn", output);
        Assert.Contains("(not shown) " + Lobby + "/ButtonSoundOff", output);
        Assert.Contains("ButtonSoundOn @(0,0) sprite=btn_sound_on", output);
        Assert.Contains("BGM @(0,0) mute volume=0", output);
        Assert.Contains("button_over @(0,0) volume=0", output);

        output = h.Run("click " + Lobby + "/ButtonSoundOn", "show /SoundManager/BGM");
        // After unmuting, the BGM line shows neither mute nor a volume, so both are back to their
        // defaults.
        Assert.Contains("BGM @(0,0)\n", output.Replace("\r", ""));

        // In game: its own pair of buttons.
        h.Run(Flows.MakeRoom);
        output = h.Run("click /Canvas/Game/ButtonSoundOff", "show /Canvas/Game/ButtonSoundOff", "show /Canvas/Game/ButtonSoundOn", "show /SoundManager/BGM");
        Assert.Contains("(not shown) /Canvas/Game/ButtonSoundOff", output);
        // The game's own sound-on button sits at (330,360).
        Assert.Contains("ButtonSoundOn @(330,360) sprite=btn_sound_on", output);
        Assert.Contains("BGM @(0,0) mute volume=0", output);
    }

    [Fact]
    public void L24_SafeMovesByTheDragsTravel()
    {
        using var h = new Harness();
        h.Run(Flows.Join(Flows.Login, Flows.OpenSafe));
        // The first drag only sets the start point. The second drag's travel, (360-300, 270-300) =
        // (60,-30), is added to the popup's position.
        string output = h.Run("drag " + Lobby + "/PopupSafe/TapMoney 300 300", "drag " + Lobby + "/PopupSafe/TapMoney 360 270", "show " + Lobby + "/PopupSafe");
        Assert.Contains("PopupSafe @(60,-30)", output);
    }

    [Fact]
    public void L25_HandleShowsItsOverSpriteWhileHovered()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        string handle = Players + "/Scrollbar/Handle";
        // Hovering swaps the handle to its over sprite, and leaving restores the plain one. The
        // 0.1-second waits let the swap take effect before the show.
        Assert.Contains("Handle @(0,0) sprite=scroll_handle_over", h.Run("hover " + handle + " on", "wait 0.1", "show " + handle));
        Assert.Contains("Handle @(0,0) sprite=scroll_handle\n", h.Run("hover " + handle + " off", "wait 0.1", "show " + handle).Replace("\r", ""));
    }

    [Fact]
    public void L26_DifficultyPopupShowsWhileHovered()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        const string icon = "/Canvas/TitleBar/ObjectDifficult";
        // The difficulty popup is a child of the icon and shows only while the pointer is over the
        // icon.
        Assert.Contains("Popup @(0,0) sprite=difficult_popup", h.Run("hover " + icon + " on", "show " + icon));
        Assert.Contains("(not shown) " + icon + "/Popup", h.Run("hover " + icon + " off", "show " + icon + "/Popup"));
    }
}
