using UnityEngine;
using Xunit;

/// <summary>
/// L21 the borderless window (TitleBarUpdater on the user32 stand-in, ScreenExpander), L22 the
/// keyboard hook (KeyboardHook) and L23 the window focus (SoundManager).
/// </summary>
public class WindowTests
{
    const string TitleBar = "press /Canvas/TitleBar/ButtonWindowMove";

    // The desktop is 1920x1080, so the 1024x768 window starts centred at 448,156.
    const string Borderless = "w=1024 h=768 style=0x160B0000";

    static float LobbyStretch() => GameObject.Find("/Canvas/Lobby").transform.localScale.x;

    [Fact]
    public void WindowStartsBorderlessMovesByTheTitleBarAndMinimizes()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        Assert.Contains("window x=448 y=156 " + Borderless + " shown=normal", h.Run("show"));

        h.Run(TitleBar + " down", "drag /Canvas/TitleBar/ButtonWindowMove 100 50", "drag /Canvas/TitleBar/ButtonWindowMove 130 40", TitleBar + " up");
        Assert.Contains("window x=578 y=196 " + Borderless + " shown=normal", h.Run("show"));

        h.Run("click /Canvas/TitleBar/ButtonMinWindow");
        Assert.Contains("window x=578 y=196 " + Borderless + " shown=minimized", h.Run("show"));
    }

    [Fact]
    public void MaximizeAndRestoreChangeTheScreenBehindTheBlackScreen()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        Assert.Equal(1f, LobbyStretch());

        string during = h.Run("click /Canvas/TitleBar/ButtonMaxWindow", "wait 1", "show /Canvas/BlackScreen");
        Assert.Contains("BlackScreen @(0,0)\n", during);
        Assert.Contains("(not shown) /Canvas/BlackScreen", h.Run("wait 1.5", "show /Canvas/BlackScreen"));
        // Full screen at 1920x1080: the lobby stretches to 16:9, and the window stays full screen.
        Assert.Equal(1920f / 1080f / (1024f / 768f), LobbyStretch(), 3);
        Assert.Contains("window x=0 y=0 w=1920 h=1080", h.Run("wait 1", "show"));

        during = h.Run("click /Canvas/TitleBar/ButtonMaxWindow", "wait 1", "show /Canvas/BlackScreen");
        Assert.Contains("BlackScreen @(0,0)\n", during);
        string after = h.Run("wait 1.5", "show");
        Assert.DoesNotContain("BlackScreen", after);
        // Back to 1024x768, borderless, at the top-left corner.
        Assert.Contains("window x=0 y=0 " + Borderless + " shown=normal", after);
        Assert.Equal(1f, LobbyStretch());
    }

    [Fact]
    public void OnlyAPressHeldOnTheTitleBarMovesTheWindow()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        h.Run("press /Canvas/TitleBar/ButtonMaxWindow down", "drag /Canvas/TitleBar/ButtonMaxWindow 100 50", "press /Canvas/TitleBar/ButtonMaxWindow up");
        h.Run(TitleBar + " down", TitleBar + " up", "drag /Canvas/TitleBar/ButtonWindowMove 200 80");
        Assert.Contains("window x=448 y=156 " + Borderless + " shown=normal", h.Run("show"));
    }

    [Fact]
    public void AltF4InARoomTogglesTheLeaveAndSystemKeysAreSwallowed()
    {
        using var h = new Harness();
        h.Run(Flows.EnterRoom);
        // Another window has the focus: its Alt+F4 passes on.
        string elsewhere = h.Run("focus off", "key F4 alt", "focus on");
        Assert.DoesNotContain("emit", elsewhere);
        Assert.DoesNotContain("swallowed", elsewhere);
        // Held long enough to repeat: one leave request.
        string first = h.Run("key F4 alt 3");
        Assert.Equal(1, Harness.Count(first, "emit requestGameOut"));
        Assert.DoesNotContain("emit requestCancelRvGameOut", first);
        Assert.Contains("key F4 swallowed", first);
        string second = h.Run("key F4 alt");
        Assert.Contains("emit requestCancelRvGameOut", second);
        Assert.DoesNotContain("emit requestGameOut", second);

        string keys = h.Run("key Escape", "key Escape alt", "key Tab alt", "key LeftWindows", "key RightWindows");
        foreach (string key in new[] { "Escape", "Tab", "LeftWindows", "RightWindows" })
            Assert.Contains("key " + key + " swallowed", keys);
        Assert.DoesNotContain("emit", keys);

        // Left by Alt+F4: in the next room the first Alt+F4 asks to leave again.
        h.Run("key F4 alt", "server responseGameOut {\"b_is_game_out\":true}", "wait 2");
        h.Run(Flows.MakeRoom);
        Assert.Contains("emit requestGameOut", h.Run(Flows.OpponentJoins, "wait 0.5", "key F4 alt"));
    }

    [Fact]
    public void L23_TheListenerFollowsTheWindowFocus()
    {
        using var h = new Harness();
        h.Run(Flows.Login);
        Assert.DoesNotContain("listener", h.Run("focus off", "show /Main Camera"));
        Assert.Contains("Main Camera @(0,0) listener", h.Run("focus on", "show /Main Camera"));
    }
}
