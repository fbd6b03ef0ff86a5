/*
 * Keeps one globally reachable manager that switches the UI between the lobby and game roots and
 * shows server-check popups. Awake stores the instance and caps the frame rate, and OnDestroy
 * clears it, so callers should check IsInstance before using Instance. GoGame and GoLobby run
 * coroutines that fade the black screen out, swap which root is active, then fade back in.
 * PopupCheckServer picks a game or lobby popup, reuses the cached lobby popup until its action
 * clears the cache, and words the message by the remaining seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The last Awake wins, and destroying any GameManager sets this back to null.
    /// </summary>
    private static GameManager s_Instance = null;

    [SerializeField]
    private Lobby m_objLobby;
    [SerializeField]
    private Game m_objGame;
    [SerializeField]
    private Transform parentCanvas;
    public AwakeBlackScreen m_BlackScreen;
    /// <summary>
    /// Set when a lobby popup is first created and cleared by that popup's action, so the next call
    /// builds a fresh one.
    /// </summary>
    private PopupMessage objPopupCheckServerLobby;

    [HideInInspector]
    public bool m_isQuitNow = false;        // 현재 게임을 종료 시키고 싶다 체크

    // 인스턴스에 접근하기 위한 프로퍼티
    public static GameManager Instance
    {
        get
        {
            return s_Instance;
        }
    }

    // 인스턴스가 존재하는지 여부 리턴하는 함수
    public static bool IsInstance()
    {
        return s_Instance != null;
    }

    public Lobby ObjLobby
    {
        get
        {
            return m_objLobby;
        }
    }

    public Game ObjGame
    {
        get
        {
            return m_objGame;
        }
    }

    // 인스턴스가 생성될 때 호출되는 함수
    void Awake()
    {
        // 현재 인스턴스를 전역변수로 설정함
        s_Instance = this;

        // 게임 프레임 50 정도로 셋팅함
        QualitySettings.vSyncCount = 0;
        // vSyncCount must be 0, or Unity ignores targetFrameRate.
        Application.targetFrameRate = 50;
    }

    void OnDestroy()
    {
        s_Instance = null;
    }

    public void SettingObject()
    {
        StartCoroutine(SettingObjectCoroutine());
    }

    private IEnumerator SettingObjectCoroutine()
    {
        // Activating both roots first lets each run its Awake and OnEnable before the game root is
        // switched off at the end of the frame.
        m_objLobby.gameObject.SetActive(true);
        m_objGame.gameObject.SetActive(true);

        yield return new WaitForEndOfFrame();

        // 로비창을 기본으로 표시함
        m_objLobby.gameObject.SetActive(true);
        m_objGame.gameObject.SetActive(false);
    }

    // 게임 종료해버림
    public void GameOut()
    {
        Application.Quit();
    }

    // 게임 스타트 씬으로 가기
    public void GoGame()
    {
        StartCoroutine(routineGoGame());
    }

    // 로비 씬으로 가기
    public void GoLobby()
    {
        StartCoroutine(routineGoLobby());
    }

    private IEnumerator routineGoGame()
    {
        m_BlackScreen.gameObject.SetActive(true);
        // Yielding on the nested coroutine blocks until the fade-out finishes, then there is a 0.3
        // second pause before the roots are swapped.
        yield return StartCoroutine(m_BlackScreen.routineFadeOut(5f));
        yield return new WaitForSeconds(0.3f);
        m_objLobby.gameObject.SetActive(false);
        m_objGame.gameObject.SetActive(true);
        yield return StartCoroutine(m_BlackScreen.routineFadeIn(5f));

    }

    private IEnumerator routineGoLobby()
    {
        m_BlackScreen.gameObject.SetActive(true);
        yield return StartCoroutine(m_BlackScreen.routineFadeOut(5f));
        yield return new WaitForSeconds(0.3f);
        m_objLobby.gameObject.SetActive(true);
        m_objGame.gameObject.SetActive(false);
        yield return StartCoroutine(m_BlackScreen.routineFadeIn(5f));

    }

    // BlackScreen 켜고 끄기
    public void ShowBlackScreenWhenChangeScreenSize(bool _b)
    {
        this.m_BlackScreen.ShowBlackScreen(_b);
    }

    public void PopupCheckServer(int _nTime)
    {
        PopupMessage objPopup;
        // Whether the game root is active decides the branch: game popups are always new and
        // auto-close, while lobby popups are shared.
        if (ObjGame.gameObject.activeInHierarchy)
        {
            objPopup = Instantiate(Resources.Load("Prefabs/PopupUI/PopupCheckServerGame") as GameObject, parentCanvas).GetComponent<PopupMessage>();
            objPopup.SetAutoCloseTime(GlobalStaticData.fCheckServerGamePopupTime);
        }
        else
        {
            if (objPopupCheckServerLobby == null)
            {
                objPopup = Instantiate(Resources.Load("Prefabs/PopupUI/PopupCheckServerLobby") as GameObject, parentCanvas).GetComponent<PopupMessage>();
                objPopupCheckServerLobby = objPopup;
            }
            else
                objPopup = objPopupCheckServerLobby;
        }

        // Example: 150 seconds gives 150 / 60 = 2 by integer division, so minutes are truncated;
        // exactly 60 falls to the seconds branch.
        if (_nTime > 60)
        {
            objPopup.SetText(string.Format("{0}분후 서버 자동 종료됩니다.", _nTime / 60));
            objPopup.SetAction(delegate {
                objPopupCheckServerLobby = null;
            });
        }
        else if (_nTime > 0)
        {
            objPopup.SetText(string.Format("{0}초후 서버 자동 종료됩니다.", _nTime));
            objPopup.SetAction(delegate {
                objPopupCheckServerLobby = null;
            });
        }
        else
        {
            // Zero or negative time means the connection ended, so this action quits instead of
            // clearing the cache, and objPopupCheckServerLobby stays set.
            objPopup.SetText("서버와 연결이 끊어졌습니다.");
            objPopup.SetAction(delegate {
                Application.Quit();
            });
        }
    }
}
