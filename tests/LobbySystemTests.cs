/*
 * Checks the lobby's session jobs. Each test starts a new Harness, logs in or enters a room
 * through Flows, then feeds server notices, clicks, keys and waits. The assertions read the
 * listing text, the emitted requests, the quit line and HasQuit. One test also waits for a
 * launcher log file written outside the harness.
 */
using System.IO;
using System.Threading;
using Xunit;
using static Harness;

/// <summary>
/// Lobby jobs around the session: notice ticker, server check, game select, exit and idle logout.
/// </summary>
public class LobbySystemTests
{
    const string Notice = "/Canvas/Lobby/Notice";
    const string CheckLobby = "/Canvas/PopupCheckServerLobby(Clone)";
    const string CheckGame = "/Canvas/PopupCheckServerGame(Clone)";
    const string GameSelect = "/Canvas/Lobby/PopupGameSelect(Clone)";
    const string Idle = "/Canvas/Lobby/PopupMessage(Clone)";


    [Fact]
    public void NoticeTickerScrollsAndTakesUpTheBroadcastNotice()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        string before = h.Run("server broadCastNotice {\"message\":\"점검 안내\"}", "show " + Notice);
        // The ticker is a LabelTextEnter: its spaces are no-break, so it stays one line.
        Assert.Contains("text=\"즐거운\u00A0게임\u00A0되세요.\"", before);
        string scrolled = h.Run("wait 1", "show " + Notice);
        // After one second the text is the same but the listing differs, so only the ticker's
        // position has moved.
        Assert.NotEqual(before, scrolled);
        Assert.Contains("text=\"즐거운\u00A0게임\u00A0되세요.\"", scrolled);
        // The broadcast notice appears only after the current text has run through, here within 19
        // seconds, and its space also becomes no-break.
        Assert.Contains("text=\"점검\u00A0안내\"", h.Run("wait 18", "show " + Notice));
    }

    [Fact]
    public void ServerCheckInLobbyReusesOnePopupAndDisconnectedClosesTheProgram()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        // The 150 seconds are given in whole minutes, 2.
        Assert.Contains("text=\"2분후 서버 자동 종료됩니다.\"", h.Run("server ntCheckServer {\"dt_remain_time\":150}", "show " + CheckLobby));
        h.Run("server ntCheckServer {\"dt_remain_time\":30}");
        string canvas = h.Run("show /Canvas");
        // The second notice rewrites the same popup; a new clone would make the count 2.
        Assert.Equal(1, Count(canvas, "PopupCheckServerLobby(Clone)"));
        Assert.Contains("text=\"30초후 서버 자동 종료됩니다.\"", canvas);
        h.Run("server ntCheckServer {\"dt_remain_time\":0}");
        Assert.Contains("text=\"서버와 연결이 끊어졌습니다.\"", h.Run("show " + CheckLobby));
        // In the lobby, the disconnected popup waits for its close click before quitting.
        Assert.False(h.HasQuit);
        Assert.Contains("quit", h.Run("click " + CheckLobby + "/ButtonClose"));
        Assert.True(h.HasQuit);
    }

    [Fact]
    public void ServerCheckInGameClosesItselfAndQuitsWhenDisconnected()
    {
        using var h = new Harness();
        h.Run(Flows.EnterRoom);
        h.Run("server ntCheckServer {\"dt_remain_time\":45}");
        Assert.Contains("text=\"45초후 서버 자동 종료됩니다.\"", h.Run("show " + CheckGame));
        // The game popup hides itself within 7.1 seconds.
        h.Run("wait 7.1");
        Assert.Contains("(not shown)", h.Run("show " + CheckGame));
        h.Run("server ntCheckServer {\"dt_remain_time\":0}", "wait 6.5");
        Assert.Contains("서버와 연결이 끊어졌습니다.", h.Run("show " + CheckGame));
        // In a game, the disconnected popup quits by itself, within one more second.
        Assert.Contains("quit", h.Run("wait 1"));
        Assert.True(h.HasQuit);
    }

    [Fact]
    public void GameButtonStartsTheLauncherAndQuits()
    {
        string log = Path.Combine(System.AppContext.BaseDirectory, "launcher.log");
        File.Delete(log);
        using var h = new Harness();
        h.Run(Flows.Login);
        string popup = h.Run("click /Canvas/Lobby/ButtonGameSelect", "show " + GameSelect);
        Assert.Contains("ButtonBadukiHard", popup);
        Assert.Contains("ButtonBadukiEasy", popup);
        Assert.Contains("quit", h.Run("click " + GameSelect + "/ButtonMatgoHard"));
        Assert.True(h.HasQuit);
        // Polls up to 50 × 100 ms for the launcher to write its log, then waits once more so the
        // write can finish before it is read.
        for (int i = 0; i < 50 && !File.Exists(log); i++) Thread.Sleep(100);
        Thread.Sleep(100);
        // The first login argument is replaced by the chosen game; the rest pass through
        // unchanged.
        Assert.Equal("launcher Matgo:tester:secret:1", File.ReadAllText(log).Trim());
    }

    [Fact]
    public void HasuChannelHidesBadukiAndPokerOpensTheReadyPopup()
    {
        // The last argument, 0, selects the channel without Baduki.
        using var h = new Harness("game:tester:secret:0");
        h.Run(Flows.Login);
        string popup = h.Run("click /Canvas/Lobby/ButtonGameSelect", "show " + GameSelect);
        Assert.DoesNotContain("ButtonBaduki", popup);
        Assert.Contains("ButtonMatgoEasy", popup);
        string ready = h.Run("click " + GameSelect + "/ButtonPoker", "show " + GameSelect + "/PopupReady(Clone)");
        Assert.Contains("ButtonOK", ready);
        Assert.False(h.HasQuit);
        Assert.Contains("(not shown)", h.Run("click " + GameSelect + "/PopupReady(Clone)/ButtonOK", "show " + GameSelect + "/PopupReady(Clone)"));
    }

    [Fact]
    public void ExitSendsRequestExitAndQuits()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        string output = h.Run("click /Canvas/Lobby/ButtonExit");
        Assert.Contains("emit requestExit", output);
        Assert.Contains("quit", output);
        Assert.True(h.HasQuit);
    }

    [Fact]
    public void IdleLogoutAfterFiveMinutesWithoutMouseButtonAndClosingExits()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        // The click at 250 s restarts the idle count and the Space key does not. So 250 + 45 = 295
        // s after the click, the idle popup is not yet shown.
        h.Run("wait 250", "click /Canvas/Lobby/ObjectRoomManager/ButtonRoomA", "wait 250", "key Space", "wait 45");
        Assert.Contains("(not shown)", h.Run("show " + Idle));
        // At 300.5 s, past five minutes, the idle message is shown.
        h.Run("wait 5.5");
        Assert.Contains("게임과 연결이 종료되었습니다.", h.Run("show " + Idle));
        string output = h.Run("click " + Idle + "/ButtonClose");
        // Closing the idle message sends the exit request and quits.
        Assert.Contains("emit requestExit", output);
        Assert.Contains("quit", output);
    }
}
