/*
 * Room-entry popup that lets the player pick one of eight stake levels and then join a room. When
 * the launch arguments carry a fourth entry, Awake selects a default level through SetChannel.
 * Each stake button highlights its own image by alpha, stores nStakes and shows the matching
 * top-pot figure. ButtonJoin checks the stake against the lobby, sends the join request and
 * records the stake in RoomManager. nStakes is what the join uses; nMaxMoney only feeds the label.
 */
using UnityEngine;
using UnityEngine.UI;

//=============================================================================
/// <summary>
/// 방  입장 팝업
/// </summary>
public class PopupRoomJoin : Popup
{
    // 이미지 기본
    [SerializeField] Text textMaxMoney;
    /// <summary>
    /// Highlight images, one per stake level. The selected one gets alpha 1 and all others alpha 0,
    /// so after any selection exactly one is visible.
    /// </summary>
    [SerializeField] Image imgButton10;
    [SerializeField] Image imgButton100;
    [SerializeField] Image imgButton200;
    [SerializeField] Image imgButton300;
    [SerializeField] Image imgButton500;
    [SerializeField] Image imgButton1000;
    [SerializeField] Image imgButton2000;
    [SerializeField] Image imgButton3000;
    /// <summary>
    /// Shown only when the channel is not isGosu.
    /// </summary>
    [SerializeField] Image imgCover1;
    [SerializeField] Image imgCover2;

    /// <summary>
    /// Stays 0 until SetChannel or a stake button runs, so with three or fewer launch arguments
    /// ButtonJoin sends 0 unless the player picks a level.
    /// </summary>
    int nStakes;
    int nMaxMoney;

    //-------------------------------------------------------------------------
    protected override void Awake()
    {
        // The base Awake runs before the channel default is applied.
        base.Awake();

        // Argument index 3 picks the channel: the exact string "1" means isGosu, and any other
        // value gives the regular default.
        if (GlobalStaticData.arguments.Length > 3)
        {
            string[] args = GlobalStaticData.arguments;
            SetChannel(args[3]=="1");
        }
    }

    //-------------------------------------------------------------------------
    protected override void OnDestroy()
    {
        // Both overrides only forward to Popup without adding behaviour.
        base.OnDestroy();
    }

    //-------------------------------------------------------------------------
    public override void ButtonClose()
    {
        base.ButtonClose();
    }

    //-------------------------------------------------------------------------
    /// <summary>
    /// 방 입장하기
    /// </summary>
    public void ButtonJoin()
    {
        // When the lobby check reports true, the popup stays open and nothing is sent.
        if (GameManager.Instance.ObjLobby.CheckLackEnty(nStakes) == true)
            return;

        // The request uses the global roomtype together with the stake currently selected.
        SocketManager.Instance.RequestJoinRoom(GlobalStaticData.roomtype, nStakes, "");

        RoomManager.Instance.n_stakes = nStakes;

        // The popup closes right after sending, without waiting for a reply.
        Destroy(gameObject);
    }

    //-------------------------------------------------------------------------
    public void Button10()
    {
        imgButton10.color = new Color(1, 1, 1, 1);
        imgButton100.color = new Color(1, 1, 1, 0);
        imgButton200.color = new Color(1, 1, 1, 0);
        imgButton300.color = new Color(1, 1, 1, 0);
        imgButton500.color = new Color(1, 1, 1, 0);
        imgButton1000.color = new Color(1, 1, 1, 0);
        imgButton2000.color = new Color(1, 1, 1, 0);
        imgButton3000.color = new Color(1, 1, 1, 0);
        nStakes = 10;

        // 최고 판돈
        nMaxMoney = GlobalStaticData.roomtype == 0 ? 10 : 30;
        // Room type 0 caps the pot at the stake itself (10), and any other type at 30. Plain {0}
        // is enough because these values never need a separator.
        textMaxMoney.text = string.Format("{0}", nMaxMoney);
    }

    //-------------------------------------------------------------------------
    public void Button100()
    {
        imgButton10.color = new Color(1, 1, 1, 0);
        imgButton100.color = new Color(1, 1, 1, 1);
        imgButton200.color = new Color(1, 1, 1, 0);
        imgButton300.color = new Color(1, 1, 1, 0);
        imgButton500.color = new Color(1, 1, 1, 0);
        imgButton1000.color = new Color(1, 1, 1, 0);
        imgButton2000.color = new Color(1, 1, 1, 0);
        imgButton3000.color = new Color(1, 1, 1, 0);
        nStakes = 100;

        // 최고 판돈
        nMaxMoney = GlobalStaticData.roomtype == 0 ? 100 : 10000;
        // Room type 0 gives 100; any other type gives 10,000, i.e. 100× the stake. N0 renders
        // 10000 as "10,000".
        textMaxMoney.text = string.Format("{0:N0}", nMaxMoney);
    }

    //-------------------------------------------------------------------------
    public void Button200()
    {
        imgButton10.color = new Color(1, 1, 1, 0);
        imgButton100.color = new Color(1, 1, 1, 0);
        imgButton200.color = new Color(1, 1, 1, 1);
        imgButton300.color = new Color(1, 1, 1, 0);
        imgButton500.color = new Color(1, 1, 1, 0);
        imgButton1000.color = new Color(1, 1, 1, 0);
        imgButton2000.color = new Color(1, 1, 1, 0);
        imgButton3000.color = new Color(1, 1, 1, 0);
        nStakes = 200;

        // 최고 판돈
        nMaxMoney = 20000;
        // From 200 upward the cap is always 100× the stake whatever the room type, so 200 gives
        // 20,000.
        textMaxMoney.text = string.Format("{0:N0}", nMaxMoney);
    }

    //-------------------------------------------------------------------------
    public void Button300()
    {
        imgButton10.color = new Color(1, 1, 1, 0);
        imgButton100.color = new Color(1, 1, 1, 0);
        imgButton200.color = new Color(1, 1, 1, 0);
        imgButton300.color = new Color(1, 1, 1, 1);
        imgButton500.color = new Color(1, 1, 1, 0);
        imgButton1000.color = new Color(1, 1, 1, 0);
        imgButton2000.color = new Color(1, 1, 1, 0);
        imgButton3000.color = new Color(1, 1, 1, 0);
        nStakes = 300;

        // 최고 판돈
        nMaxMoney = 30000;
        // Same 100× rule: 300 gives 30,000.
        textMaxMoney.text = string.Format("{0:N0}", nMaxMoney);
    }

    //-------------------------------------------------------------------------
    public void Button500()
    {
        imgButton10.color = new Color(1, 1, 1, 0);
        imgButton100.color = new Color(1, 1, 1, 0);
        imgButton200.color = new Color(1, 1, 1, 0);
        imgButton300.color = new Color(1, 1, 1, 0);
        imgButton500.color = new Color(1, 1, 1, 1);
        imgButton1000.color = new Color(1, 1, 1, 0);
        imgButton2000.color = new Color(1, 1, 1, 0);
        imgButton3000.color = new Color(1, 1, 1, 0);
        nStakes = 500;

        // 최고 판돈
        nMaxMoney = 50000;
        // Same 100× rule: 500 gives 50,000.
        textMaxMoney.text = string.Format("{0:N0}", nMaxMoney);
    }

    //-------------------------------------------------------------------------
    public void Button1000()
    {
        imgButton10.color = new Color(1, 1, 1, 0);
        imgButton100.color = new Color(1, 1, 1, 0);
        imgButton200.color = new Color(1, 1, 1, 0);
        imgButton300.color = new Color(1, 1, 1, 0);
        imgButton500.color = new Color(1, 1, 1, 0);
        imgButton1000.color = new Color(1, 1, 1, 1);
        imgButton2000.color = new Color(1, 1, 1, 0);
        imgButton3000.color = new Color(1, 1, 1, 0);
        nStakes = 1000;

        // 최고 판돈
        nMaxMoney = 100000;
        // Same 100× rule: 1000 gives 100,000.
        textMaxMoney.text = string.Format("{0:N0}", nMaxMoney);
    }

    //-------------------------------------------------------------------------
    public void Button2000()
    {
        imgButton10.color = new Color(1, 1, 1, 0);
        imgButton100.color = new Color(1, 1, 1, 0);
        imgButton200.color = new Color(1, 1, 1, 0);
        imgButton300.color = new Color(1, 1, 1, 0);
        imgButton500.color = new Color(1, 1, 1, 0);
        imgButton1000.color = new Color(1, 1, 1, 0);
        imgButton2000.color = new Color(1, 1, 1, 1);
        imgButton3000.color = new Color(1, 1, 1, 0);
        nStakes = 2000;

        // 최고 판돈
        nMaxMoney = 200000;
        // Same 100× rule: 2000 gives 200,000.
        textMaxMoney.text = string.Format("{0:N0}", nMaxMoney);
    }

    //-------------------------------------------------------------------------
    public void Button3000()
    {
        imgButton10.color = new Color(1, 1, 1, 0);
        imgButton100.color = new Color(1, 1, 1, 0);
        imgButton200.color = new Color(1, 1, 1, 0);
        imgButton300.color = new Color(1, 1, 1, 0);
        imgButton500.color = new Color(1, 1, 1, 0);
        imgButton1000.color = new Color(1, 1, 1, 0);
        imgButton2000.color = new Color(1, 1, 1, 0);
        imgButton3000.color = new Color(1, 1, 1, 1);
        nStakes = 3000;

        // 최고 판돈
        nMaxMoney = 300000;
        // Same 100× rule: 3000 gives 300,000, the highest level.
        textMaxMoney.text = string.Format("{0:N0}", nMaxMoney);
    }

    //=========================================================================
    private void SetChannel(bool isGosu)
    {
        // The covers hide for isGosu and show otherwise. The selection below matches Button200 for
        // isGosu and Button10 for the rest, except that the cap here is 10 for every room type,
        // while Button10 gives 30 outside room type 0.
        imgCover1.gameObject.SetActive(!isGosu);
        imgCover2.gameObject.SetActive(!isGosu);

        if (isGosu == true)
        {
            imgButton10.color = new Color(1, 1, 1, 0);
            imgButton100.color = new Color(1, 1, 1, 0);
            imgButton200.color = new Color(1, 1, 1, 1);
            imgButton300.color = new Color(1, 1, 1, 0);
            imgButton500.color = new Color(1, 1, 1, 0);
            imgButton1000.color = new Color(1, 1, 1, 0);
            imgButton2000.color = new Color(1, 1, 1, 0);
            imgButton3000.color = new Color(1, 1, 1, 0);
            nStakes = 200;

            // 최고 판돈
            nMaxMoney = 20000;
            textMaxMoney.text = string.Format("{0:N0}", nMaxMoney);
        }
        else
        {
            imgButton10.color = new Color(1, 1, 1, 1);
            imgButton100.color = new Color(1, 1, 1, 0);
            imgButton200.color = new Color(1, 1, 1, 0);
            imgButton300.color = new Color(1, 1, 1, 0);
            imgButton500.color = new Color(1, 1, 1, 0);
            imgButton1000.color = new Color(1, 1, 1, 0);
            imgButton2000.color = new Color(1, 1, 1, 0);
            imgButton3000.color = new Color(1, 1, 1, 0);
            nStakes = 10;

            // 최고 판돈
            nMaxMoney = 10;
            textMaxMoney.text = string.Format("{0}", nMaxMoney);
        }
    }
}
