/*
 * Drives the lobby screen: the sound toggle, idle logout, periodic user-list refresh, room entry
 * checks and popups parented to this object. Update runs every frame to mark the user as in the
 * lobby, reset the idle timer on mouse input, open one logout popup once the limit passes, and
 * request the user list about every ten seconds. Joining by stake goes through CheckLackEnty,
 * which shows a popup and returns true when entry is blocked. Buttons instantiate Resources
 * prefabs under this transform, and server results arrive through the Show methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lobby : MonoBehaviour
{
    [SerializeField]
    private GameObject objSoundOn;
    [SerializeField]
    private GameObject objSoundOff;

    [SerializeField]
    private ObjectPlayerList objPlayerList;

    PopupSafePW popupSafePW;
    PopupSafe popupSafe;
    /// <summary>
    /// Seconds since the last mouse press, compared with GlobalStaticData.LogoutTime in Update.
    /// </summary>
    float fLogoutTime;
    PopupMessage popupLogout;
    float fUserListUpdateTime;
    /// <summary>
    /// Interval in seconds between RequestUserList calls.
    /// </summary>
    float fUserListUpdateMaxTime = 10f;

    void OnEnable()
    {
        SetSoundBtn();
    }

    void SetSoundBtn()
    {
        bool isSoundOn = SoundManager.Instance.IsSoundOn();
        // Shows the button for the opposite action: with sound on, only objSoundOff is active, so
        // pressing it turns sound off.
        objSoundOn.gameObject.SetActive(!isSoundOn);
        objSoundOff.gameObject.SetActive(isSoundOn);
    }

    public void ButtonSoundOn()
    {
        SoundManager.Instance.SoundOn();
        SetSoundBtn();
    }

    public void ButtonSoundOff()
    {
        SoundManager.Instance.SoundOff();
        SetSoundBtn();
    }

    void Update()
    {
        // Set again every frame, so the flag is true whenever this lobby is updating.
        UserManager.Instance.isLobby = true;

        if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
        {
            fLogoutTime = 0f;
        }
        // Checking popupLogout for null limits this to one popup. The timer keeps growing, so the
        // condition stays true without opening a second popup.
        if (fLogoutTime >= GlobalStaticData.LogoutTime && popupLogout == null)
        {
            popupLogout = Instantiate(Resources.Load("Prefabs/PopupUI/PopupMessage") as GameObject, transform).GetComponent<PopupMessage>();
            popupLogout.SetText("게임과 연결이 종료되었습니다.\n\n잠시후 재 접속 해 보세요");
            popupLogout.SetAction(delegate ()
            {
                SocketManager.Instance.RequestExit();
                Application.Quit();
            });
        }
        fLogoutTime += Time.deltaTime;

        // Strict greater-than means a request goes out once just over 10 seconds of frame time has
        // built up, and then the timer restarts from 0.
        if (fUserListUpdateTime > fUserListUpdateMaxTime)
        {
            fUserListUpdateTime = 0;
            SocketManager.Instance.RequestUserList();
        }
        fUserListUpdateTime += Time.deltaTime;
    }

    public void SetUser(SocketData.Lobby.responseUserListData _userdata)
    {
        objPlayerList.SetUser(_userdata);
    }

    public void ButtonRoomMake()
    {
        Instantiate(Resources.Load("Prefabs/PopupUI/PopupRoomMake") as GameObject, transform).GetComponent<PopupRoomMake>();
    }

    public void ButtonRoomJoin()
    {
        Instantiate(Resources.Load("Prefabs/PopupUI/PopupRoomJoin") as GameObject, transform).GetComponent<PopupRoomJoin>();
    }

    public void LobbyRoomJoin(int _nStake)
    {
        // The check runs through the GameManager's lobby reference, and a true result stops the
        // join request.
        if (GameManager.Instance.ObjLobby.CheckLackEnty(_nStake))
            return;

        SocketManager.Instance.RequestJoinRoom(GlobalStaticData.roomtype, _nStake, "");
    }

    public void RoomJoin(string _str_uuid, int _nStake)
    {
        SocketManager.Instance.RequestJoinRoom(GlobalStaticData.roomtype, _nStake, _str_uuid);
    }

    public void CreateRoom(string _str_uuid, int _nStake)
    {
        // Room creation passes UserManager.nCreateMoney as the third argument.
        SocketManager.Instance.RequestCreateRoom(_str_uuid, _nStake, UserManager.Instance.nCreateMoney);
    }

    public bool CheckLackEnty(int _nEnty)
    {
        // For room type 0, stakes 10 and 100 always open a blocking popup, and any other stake
        // passes.
        if (GlobalStaticData.roomtype == 0)
        {
            if (_nEnty == 10)
            {
                Instantiate(Resources.Load("Prefabs/PopupUI/PopupMoneyExcess") as GameObject, transform);
                return true;
            }
            else if (_nEnty == 100)
            {
                Instantiate(Resources.Load("Prefabs/PopupUI/PopupCheckSev") as GameObject, transform);
                return true;
            }
        }
        else
        {
            int requireMoney;
            // Maps the entry stake to the minimum balance required, and unknown stakes fall back
            // to 30. For example, stake 500 needs 50000.
            switch (_nEnty)
            {
                case 10:requireMoney = 30; break;
                case 100: requireMoney = 10000; break;
                case 200: requireMoney = 20000; break;
                case 300: requireMoney = 30000; break;
                case 500: requireMoney = 50000; break;
                case 1000: requireMoney = 100000; break;
                case 2000: requireMoney = 200000; break;
                case 3000: requireMoney = 300000; break;
                default: requireMoney = 30; break;
            }

            // Two checks run in order: the balance below the stake itself, then the balance below
            // the mapped minimum. With 20000 money and stake 300, the first check passes and the
            // second fails because 30000 is greater than 20000.
            if (_nEnty > UserManager.Instance.n_money)
            {
                PopupMessage objPopup = Instantiate(Resources.Load("Prefabs/PopupUI/PopupMessage") as GameObject, transform).GetComponent<PopupMessage>();
                objPopup.SetText(string.Format("게임 머니가 부족합니다.\n\n엔티 {0:N0}백만알 이상 이용 가능합니다.", _nEnty));
                return true;
            }
            else if (requireMoney > UserManager.Instance.n_money)
            {
                PopupMessage objPopup = Instantiate(Resources.Load("Prefabs/PopupUI/PopupMessage") as GameObject, transform).GetComponent<PopupMessage>();
                objPopup.SetText(string.Format("게임 머니가 부족합니다.\n\n{0:N0}백만알 이상 이용 가능합니다.", requireMoney));
                return true;
            }
        }
        return false;
    }

    public void ButtonSafe()
    {
        popupSafePW = Instantiate(Resources.Load("Prefabs/PopupUI/PopupSafePW") as GameObject, transform).GetComponent<PopupSafePW>();
    }

    public void ButtonExit()
    {
        // Sets the quit flag on GameManager before telling the server and quitting.
        GameManager.Instance.m_isQuitNow = true;
        SocketManager.Instance.RequestExit();
        Application.Quit();
    }

    public void ShowMessage(string _szMessage)
    {
        PopupMessage objPopup = Instantiate(Resources.Load("Prefabs/PopupUI/PopupMessage") as GameObject
            , transform).GetComponent<PopupMessage>();
        objPopup.SetText(_szMessage);
    }

    public void ShowSafe()
    {
        // ButtonSafe must have run first so popupSafePW is set. The password popup is destroyed
        // before the safe popup replaces it.
        Destroy(popupSafePW.gameObject);
        popupSafe = Instantiate(Resources.Load("Prefabs/PopupUI/PopupSafe") as GameObject, transform).GetComponent<PopupSafe>();
        popupSafe.name = "PopupSafe";
    }

    public void ButtonReward()
    {
        PopupReward popupReward = Instantiate(Resources.Load("Prefabs/PopupUI/PopupReward") as GameObject, transform).GetComponent<PopupReward>();
        popupReward.name = "PopupReward";
    }

    public void ButtonBell()
    {
        Debug.Log("ButtonBell");
        // Jackpot type 0 is requested only when there is at least one bell.
        if (UserManager.Instance.n_bell_count > 0)
        {
            SocketManager.Instance.RequestGetJackpot(0);
        }
    }

    public void ButtonKey()
    {
        Debug.Log("ButtonKey");
        // Jackpot type 1 needs the key flag to equal 1 and a gauge of 100 or more.
        if (UserManager.Instance.b_is_take_key == 1 && UserManager.Instance.f_key_gauge >= 100)
        {
            SocketManager.Instance.RequestGetJackpot(1);
        }
    }

    public void ButtonGameSelect()
    {
        Instantiate(Resources.Load("Prefabs/PopupUI/PopupGameSelect") as GameObject, transform).GetComponent<PopupGameSelect>();
    }

    public void ShowAnimationBell(long _money)
    {
        ObjectAnimationJackpot obj = Instantiate(Resources.Load("Prefabs/Animation/Animation_Bell") as GameObject, transform).GetComponent<ObjectAnimationJackpot>();
        obj.Set(_money);
    }

    public void ShowAnimationKey(long _money)
    {
        ObjectAnimationJackpot obj = Instantiate(Resources.Load("Prefabs/Animation/Animation_Key") as GameObject, transform).GetComponent<ObjectAnimationJackpot>();
        obj.Set(_money);
    }

    public void ShowPopupRewardMessage(long _nReward, long _nMoney)
    {
        PopupMessage objPopup = Instantiate(Resources.Load("Prefabs/PopupUI/PopupMessage") as GameObject
            , transform).GetComponent<PopupMessage>();
        string szMessage = string.Format("리워드금액 {0:N0}백만알을 사용해서 \n{1:N0}백만알이 되셨습니다.", _nReward, _nMoney);
        objPopup.SetText(szMessage);
    }

    public void ShowPopupSafeDepositMessage(long _nMoney)
    {
        PopupMessage objPopup = Instantiate(Resources.Load("Prefabs/PopupUI/PopupMessage") as GameObject
            , transform).GetComponent<PopupMessage>();
        string szMessage = string.Format("금고에 {0:N0}백만알을 입금 하였습니다.", _nMoney);
        objPopup.SetText(szMessage);
    }

    public void ShowPopupSafeWithDrawMessage(long _nMoney)
    {
        PopupMessage objPopup = Instantiate(Resources.Load("Prefabs/PopupUI/PopupMessage") as GameObject
            , transform).GetComponent<PopupMessage>();
        string szMessage = string.Format("금고에 {0:N0}백만알을 출금 하였습니다.", _nMoney);
        objPopup.SetText(szMessage);
    }
}
