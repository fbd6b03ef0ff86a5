using System;
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// While bUse is set, installs a Windows low-level keyboard hook for the whole system. It swallows
/// task-switch and Windows keys and turns Alt+F4 into a leave-room toggle.
/// </summary>
public class KeyboardHook : MonoBehaviour 
{

#region DLL Imports
	/// <summary>
	/// 윈도우에 전역 훅(global hook)을 설치함.
	/// </summary>
	/// <param name="code">설치할 훅(hook) 종류</param>
	/// <param name="func">설치한 콜백 함수</param>
	/// <param name="hInstance">A handle to the DLL containing the hook procedure pointed to by the lpfn parameter.
	///   * The hMod parameter must be set to NULL if the dwThreadId parameter specifies a thread created by the current process and if the hook procedure is within the code associated with the current process
	/// </param>
	/// <param name="threadID">연결하고자 하는 Thread Handle(Thread ID). 현재는 System Wide Hook(Global Hook)만 구현되어서 0(System Wide Hook)만 사용됨.</param>
	/// <returns>성공하면 해당 Hook의 핸들값이, 실패하면 IntPtr.Zero를 반환함.</returns>
	[DllImport("user32")]
	protected static extern IntPtr SetWindowsHookEx(HookType code, HookProc func, IntPtr hInstance, int threadID);

	/// <summary>
	/// 윈도우에 등록된 콜백 함수를 등록 해제시킴.
	/// </summary>
	/// <param name="hhook">
	///hook 등록된 콜백 함수 핸들
	/// HHOOK 형식은 훅 프로시저에 대한 핸들임.
	/// HHOOK을 초기화할 때는 NULL 훅 핸들 값으로 간주됨.
	/// SDK에서 오류를 식별할 목적으로 NULL 값을 고려해야 함.
	/// </param>
	[DllImport("user32")]
	protected static extern int UnhookWindowsHookEx(IntPtr hhook);


	/// <summary>
	/// CallNextHookEx 함수는 Windows에서 후킹된 훅 체인에 있는 프로그램에게 후킹된 메시지를 다시 보내주는 함수이다. 
	/// 이 함수는 모든 연결된 훅 프로시져 체인을 통한 후킹된 정보를 전달한다. 
	/// SetwindowsHookEx() 함수로 설치되어 있는 훅들이 순서대로 호출된다. 
	/// 각각의 호출된 함수는 다음에 있는 함수로 통과한다. Windows 95/98/Me, 
	/// Windows NT 4.0 SP3 이상, Windows 2000/XP: idHook 변수는 사용되지 않고 무시된다. 
	/// 그리고 훅 프로시져로 값을 넘겨준다.
	/// </summary>
	/// <param name="hhook">현재 훅 프로시져의 핸들. (nCode의 코드값에 따른 어떠한 동작 전에도 hHook 은 NULL을 반환해 버림)</param>
	/// <param name="code">hook code.</param>
	/// <param name="wParam">메시지에 따른 추가 정보.</param>
	/// <param name="lParam">typedef struct tagKBDLLHOOKSTRUCT</param>
	/// <returns>Returns the value returned by the next hook procedure in the chain. This value must be returned by hook procedure that called CallNextHookEx</returns>
	[DllImport("user32")]
	protected static extern int CallNextHookEx(IntPtr hhook, int code, IntPtr wParam, ref KBDLLHOOKSTRUCT lParam);
#endregion


	[SerializeField]
	private bool bUse;

#region Structures
	protected enum HookType : int
	{
		WH_JOURNALRECORD = 0,
		WH_JOURNALPLAYBACK = 1,
		WH_KEYBOARD = 2,
		WH_GETMESSAGE = 3,
		WH_CALLWNDPROC = 4,
		WH_CBT = 5,
		WH_SYSMSGFILTER = 6,
		WH_MOUSE = 7,
		WH_HARDWARE = 8,
		WH_DEBUG = 9,
		WH_SHELL = 10,
		WH_FOREGROUNDIDLE = 11,
		WH_CALLWNDPROCRET = 12,
		WH_KEYBOARD_LL = 13,
		WH_MOUSE_LL = 14
	}

	/// <summary>
	/// KBDLLHOOKSTRUCT 구조체
	///
	/// KeyboardProc 에서 wParam 과 lParam으로 값을 넘겨받는다.
	/// wParam 에 현재 Key 메시지.. (WM_KEYDOWN, WM_KEYUP, WM_SYSKEYDOWN, WM_SYSKEYUP)
	/// lParam 에 KBDLLHOOKSTRUCT 구조체
	///     flags 에 따라 WM_SYSKEYDOWN (key down + alt key) 인지 ... WM_SYSKEYUP(key up + alt key)인지 알 수 있다.
	///     alt key up 의 경우
	///         vkCode =  0xA4 ( VK_LMENU ),    flags =  0x80
	///     alt key down 의 경우
	///         vkCode =  0xA4 ( VK_MENU ),     flags =  0x20
	///     vkCode 값을 가지고 현재 입력된 키가 어떤 키인지 판별할 수 있다.
	/// </summary>
	public struct KBDLLHOOKSTRUCT {
		public int vkCode;      // 어떤 버튼인지 단순 체크는 이 Enum값을 체크
		int scanCode;
		public int flags;       // 버튼 눌림상태 체크는 여기
		int time;
		int dwExtraInfo;
	}
	#endregion

	protected delegate int HookProc(int nCode, IntPtr wParam, ref KBDLLHOOKSTRUCT lParam);

	protected HookType m_hookType = HookType.WH_KEYBOARD_LL;
	/// <summary>
	/// The handle is static and shared by every instance. The first successful install is reused by
	/// later calls.
	/// </summary>
	protected static IntPtr m_hhook = IntPtr.Zero;
	/// <summary>
	/// Held in a static field so the delegate stays alive. Windows keeps only a function pointer to
	/// it.
	/// </summary>
	private static HookProc m_hookProc;
	/// <summary>
	/// Set by an Alt+F4 key-down and cleared by the F4 key-up, so auto-repeat toggles nothing.
	/// </summary>
	private static bool m_bAltF4Down;



	/// <summary>
	/// 윈도우에 전역 훅(global hook)을 설치함.
	/// </summary>
	/// <param name="cbFunc">콜백 함수</param>
	/// <returns>true, false</returns>
	protected bool Install(HookProc cbFunc)
	{
		// 후킹체인에 새로운 후킹함수 전달
		if (m_hhook == IntPtr.Zero)
		{
			// Module handle zero with thread 0 installs a global hook.
			m_hhook = SetWindowsHookEx(m_hookType, cbFunc, System.IntPtr.Zero, 0);
		}

		// Returns false if SetWindowsHookEx failed; Start does not check this.
		if (m_hhook == IntPtr.Zero)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 윈도우에 등록된 콜백 함수를 등록 해제함.
	/// </summary>
	protected void Uninstall()
	{
		// Clearing the handle makes repeated calls harmless and lets a later Install hook again.
		if (m_hhook != IntPtr.Zero)
		{
			UnhookWindowsHookEx(m_hhook);
			m_hhook = IntPtr.Zero;
		}
	}

	/// <summary>
	///		SetWindowsHookEx 함수로 인한 KeyboardProc 콜백함수가 처리할 함수
	///		리턴값이 1이면 해당 키 입력을 무시한다.
	///		리턴값이 0이면 다음 후킹함수로 메시지를 넘겨준다.
	/// </summary>
	/// <param name="nCode">
	///     HC_ACTION이면 메시지를 처리해야하고, 
	///     HC_ACTION 보다 작으면 CallNextHookEx()함수로 다음 후킹프로시저에 메시지 전달 HOOKPROC 형식 함수 구현 참고
	/// </param>
	/// <param name="wParam">A key state value</param>
	/// <param name="lParam">A pointer to a KBDLLHOOKSTRUCT structure, If the hook type is WH_KEYBOARD identified in a call to SetWindowsHookEx</param>
	/// <returns>nonzero value to prevent the Windows; otherwise, it returns zero , this value will be ignored if the hook type is WH_KEYBOARD
	/// </returns>
	public static int LowLevelKeyboardProc(int nCode, IntPtr wParam, ref KBDLLHOOKSTRUCT lParam) {
		// Windows에서 제공하는 것은 return 1 때문에 호출된 핸들러의 리턴값이 1이면 다음 핸들러를 호출하지 않는다.
		if (nCode >= 0) {
			// flags 32 is the Alt-down bit and 1 is the extended-key bit. Matching is exact, so
			// key-ups (bit 0x80 set) and other flag mixes pass through. Return 1 to swallow the
			// key, 0 to let it pass.
			if (lParam.vkCode == 9 && lParam.flags == 32) {
				// alt+tab
				return 1;
			}
			if (lParam.vkCode == 27 && lParam.flags == 32) {
				// alt+esc
				return 1;
			}
			if (lParam.vkCode == 27 && lParam.flags == 0) {
				// esc
				return 1;
			}
			if (lParam.vkCode == 91 && lParam.flags == 1) {
				// LeftWin
				return 1;
			}
			if (lParam.vkCode == 92 && lParam.flags == 1) {
				// RightWin
				return 1;
			}
			if (lParam.vkCode == 115 && (lParam.flags & 0x80) != 0) {
				m_bAltF4Down = false;
			}
			// While this window has the focus, each Alt+F4 press flips between a leave request and
			// a cancel. GameManager.Instance.ObjGame must be non-null here.
			if (lParam.vkCode == 115 && lParam.flags == 32 && Application.isFocused) {
				// Alt + f4
				if (m_bAltF4Down) {
					return 1;
				}
				m_bAltF4Down = true;
				if (!GameManager.Instance.ObjGame.bRoomOut) {
					Debug.Log("<color=red> 방 나가기 클릭 : 나가기 요청</color>");
					SocketManager.Instance.RequestGameOut();
					GameManager.Instance.ObjGame.bRoomOut = true;
				} else {
					Debug.Log("<color=red> 방 나가기 클릭 : 나가기 예약</color>");
					SocketManager.Instance.requestCancelRvGameOut();
					GameManager.Instance.ObjGame.bRoomOut = false;
				}
				return 1;
			}
		}
		return CallNextHookEx(m_hhook, nCode, wParam, ref lParam);
	}

	#region [유니티 함수]

	/// <summary>
	/// The handle is static, so destroying any instance with bUse set removes the hook for all of
	/// them.
	/// </summary>
	private void OnDestroy () {
		// 설치한 Hook을 시스템 윈도우에서 제거함.
		if (bUse) {
			Debug.Log("Uninstall hook");
			Uninstall ();
		}
	}

	private void Start () {
		// System Wide Hook
		if (bUse) {
			// Store the delegate before installing so it outlives this call.
			m_hookProc = LowLevelKeyboardProc;
			Install (m_hookProc);
			Debug.Log ("install hook");
		}
	}
	#endregion
}
