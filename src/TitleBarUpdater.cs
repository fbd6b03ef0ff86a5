/*
 * Keeps a standalone Windows player in a borderless window of fixed size and lets the user drag it
 * by a UI button, using user32 calls on the window handle taken in Awake. Update tracks the cursor
 * while the move button is held and shifts pointDisplay by the cursor's movement. LateUpdate then
 * reapplies the borderless style and moves the window to pointDisplay every frame, unless full
 * screen is on. ButtonMaxWindow toggles between that window and native-resolution full screen
 * behind a black screen shown through GameManager. In the editor, the window calls are skipped.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.SceneManagement;

public class TitleBarUpdater : MonoBehaviour
{
    [DllImport("user32.dll")]
    private static extern IntPtr GetActiveWindow();

    [DllImport("user32.dll")]
    private static extern int FindWindow(string lpClassName, string lpWindowName);

    [DllImport("user32.dll")]
    private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, Int16 X, Int16 Y, Int16 cx, Int16 cy, UInt32 uFlags);

    const int SWP_HIDEWINDOW = 0x0080;
    const int SWP_SHOWWINDOW = 0x0040;
    const int SWP_NOMOVE = 0x0002;
    const int SWP_NOSIZE = 0x0001;

    [DllImport("user32.dll")]
    static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, UInt32 dwNewLong);

    [DllImport("user32.dll")]
    static extern IntPtr GetWindowLong(IntPtr hWnd, int nIndex);

    const UInt32 WS_SIZEBOX = 0x00040000;

    const int GWL_STYLE = -16;

    const int WS_BORDER = 0x00800000;
    const int WS_DLGFRAME = 0x00400000;
    const int WS_CAPTION = WS_BORDER | WS_DLGFRAME;
    const int WS_SYSMENU = 0x00080000;
    const int WS_MAXIMIZEBOX = 0x00010000;
    const int WS_MINIMIZEBOX = 0x00020000;

    IntPtr hWnd;
    public RectTransform buttonWindowMove;

    [DllImport("user32.dll")]
    public static extern bool GetCursorPos(out POINT lpPoint);
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }
    POINT pointDisplay;
    POINT pointMouse;
    bool bMouseDown = false;
    public void OnMinimizeButtonClick()
    {
    }

    [DllImport("user32.Dll")]
    static extern bool ShowWindow(System.IntPtr hwnd, int nCmdShow);

    public void ShowWindowBorders(bool value)
    {
        if (Application.isEditor == true)
            return;

        // Reads the current style so that only the caption and sizing-frame bits change and all
        // other style bits are kept.
        Int32 defaultStyles = GetWindowLong(hWnd, GWL_STYLE).ToInt32();

        if (value)
        {
            SetWindowLong(hWnd, GWL_STYLE, (UInt32)(defaultStyles | WS_CAPTION | WS_SIZEBOX));
            // With NOMOVE and NOSIZE set, the zeros for position and size are ignored, so the
            // window keeps its place.
            SetWindowPos(hWnd, HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_SHOWWINDOW);
        }

        else
        {
            SetWindowLong(hWnd, GWL_STYLE, (UInt32)(defaultStyles & ~WS_CAPTION & ~WS_SIZEBOX));
            // Places the window at pointDisplay with the fixed window size; the coordinates are
            // cast to Int16 to match this SetWindowPos declaration.
            SetWindowPos(hWnd, HWND_NOTOPMOST, (Int16)pointDisplay.x, (Int16)pointDisplay.y, GlobalStaticData.WINDOWSIZE_WIDTH, GlobalStaticData.WINDOWSIZE_HEIGHT, SWP_SHOWWINDOW);
        }

    }
    bool bMaxWindow;
    IntPtr HWND_TOP = new IntPtr(0);
    IntPtr HWND_TOPMOST = new IntPtr(-1);
    IntPtr HWND_NOTOPMOST = new IntPtr(-2);

    private void Awake()
    {
        // The window that is active at Awake is taken as the player's window and used by every
        // later ShowWindowBorders call.
        hWnd = GetActiveWindow();
        // Centres the window on the display; for example, a 1920-wide display and a 1280-wide
        // window give x = (1920 - 1280) / 2 = 320.
        pointDisplay.x = (Screen.currentResolution.width - GlobalStaticData.WINDOWSIZE_WIDTH) / 2;
        pointDisplay.y = (Screen.currentResolution.height - GlobalStaticData.WINDOWSIZE_HEIGHT) / 2;
       
    }

    void Start()
    {
        ShowWindowBorders(false);
        Screen.SetResolution(GlobalStaticData.WINDOWSIZE_WIDTH, GlobalStaticData.WINDOWSIZE_HEIGHT, false);
    }

    private void LateUpdate()
    {
        // Runs after Update each frame, so a pointDisplay changed by dragging moves the window
        // here. Full screen is left as it is.
        if (bMaxWindow == false)
            ShowWindowBorders(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isEditor == true)
            return;

        POINT nowMousePoint;
        GetCursorPos(out nowMousePoint);

        // A drag starts only when the press lands on UI and the selected object has the same name
        // as buttonWindowMove; the cursor position is then recorded as the drag origin.
        if(Input.GetMouseButtonDown(0)&& EventSystem.current.IsPointerOverGameObject() && EventSystem.current.currentSelectedGameObject != null
        && EventSystem.current.currentSelectedGameObject.name.Equals(buttonWindowMove.name))
        {
            bMouseDown = true;
            pointMouse.x = nowMousePoint.x;
            pointMouse.y = nowMousePoint.y;
        }

        if(Input.GetMouseButton(0)&&bMouseDown == true)
        {
            // Each frame the window moves by how far the cursor moved since the last frame; for
            // example, a cursor going from x 500 to 520 adds 20 to pointDisplay.x and makes 520
            // the new origin.
            if (nowMousePoint.x != pointDisplay.x)
            {
                pointDisplay.x += (nowMousePoint.x - pointMouse.x);
                pointMouse.x = nowMousePoint.x;
            }
            if (nowMousePoint.y != pointDisplay.y)
            {
                pointDisplay.y += (nowMousePoint.y - pointMouse.y);
                pointMouse.y = nowMousePoint.y;
            }
        }

        if(Input.GetMouseButtonUp(0))
        {
            bMouseDown = false;
        }
    }

    public void ButtonMinWindow()
    {
        ShowWindow(GetActiveWindow(), 2);
    }

    public void ButtonMaxWindow()
    {
        StartCoroutine(ChangeScreen());
    }

    IEnumerator ChangeScreen()
    {
        var waitTwoSeconds = new WaitForSeconds(2.0f);
        if (bMaxWindow == true)
        {
            GameManager.Instance.ShowBlackScreenWhenChangeScreenSize(true);
            yield return waitTwoSeconds;
            bMaxWindow = false;
            // Leaving full screen restores the fixed window size and puts the window at the
            // screen's top-left corner, 0,0, instead of back in the centre.
            Screen.SetResolution(GlobalStaticData.WINDOWSIZE_WIDTH, GlobalStaticData.WINDOWSIZE_HEIGHT, false);
            pointDisplay.x = pointDisplay.y = 0;
            ShowWindowBorders(false);
        }
        else
        {
            GameManager.Instance.ShowBlackScreenWhenChangeScreenSize(true);
            yield return new WaitForEndOfFrame();
            // Setting the flag before switching stops LateUpdate from forcing the window back to
            // its borderless windowed placement.
            bMaxWindow = true;
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            yield return waitTwoSeconds;
        }
        
        // Waits one more frame after the size change before hiding the black screen.
        yield return new WaitForEndOfFrame();
        GameManager.Instance.ShowBlackScreenWhenChangeScreenSize(false);
    }
}
