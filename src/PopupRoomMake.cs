/*
 * Room-creation popup in which the player picks one of eight stake tiers and then sends a
 * create-room request. Each tier button makes its own highlight image fully opaque and the other
 * seven fully transparent, records a stake and a money amount in nStakes and nMoney, and shows the
 * money in textMaxMoney. Awake reads the fourth launch argument and calls SetChannel, which
 * preselects a tier and shows or hides two cover images. ButtonMake reads the shared nStakes and
 * nMoney, checks them with the lobby, copies them to UserManager, sends the request and closes the
 * popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupRoomMake : Popup
{
    [SerializeField] InputField inputRoomName;
    /// <summary>
    /// Displays nMoney for the selected tier: plain digits for the 10 tier and group separators
    /// ("{0:N0}") for every other tier.
    /// </summary>
    [SerializeField] Text textMaxMoney;
    /// <summary>
    /// The eight tier highlight images are used as a radio group: alpha 1 marks the selected tier,
    /// alpha 0 all the others.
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
    /// Shown for any fourth argument other than "1" and hidden when it is "1"; both covers always
    /// share one state.
    /// </summary>
    [SerializeField] Image imgCover1;
    [SerializeField] Image imgCover2;

    /// <summary>
    /// Stay 0 until a tier button or SetChannel runs, which happens in Awake only when at least
    /// four launch arguments exist.
    /// </summary>
    private int nStakes;
    private int nMoney;

    protected override void Awake()
    {
        base.Awake();

        // Arguments with three or fewer entries skip SetChannel, so no tier is highlighted and
        // nStakes and nMoney stay 0 until a tier button is pressed.
        string[] arguments = GlobalStaticData.arguments;

        if (arguments.Length > 3)
        {
            bool isGosu = arguments[3] == "1";
            SetChannel(isGosu);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void ButtonClose()
    {
        base.ButtonClose();
    }

    public void Update()
    {
    }

    public void click()
    {
    }

    /// <summary>
    /// 방만들기
    /// </summary>
    public void ButtonMake()
    {
        // When the lobby check on nStakes returns true, nothing is stored or sent and the popup
        // stays open so another tier can be picked.
        if (GameManager.Instance.ObjLobby.CheckLackEnty(nStakes))
        {
            return;
        }

        // The chosen values are also kept on UserManager, so they stay readable after this popup
        // is gone.
        UserManager.Instance.nCreateStakes = nStakes;
        UserManager.Instance.nCreateMoney = nMoney;

        //방만들기 전송
        SocketManager.Instance.RequestCreateRoom(inputRoomName.text, nStakes, nMoney);

        // The popup closes right after sending and does not wait for the server's reply.
        Destroy(gameObject);
    }

    public void Button10()
    {
        imgButton10.color = new Color(1f, 1f, 1f, 1f);
        imgButton100.color = new Color(1f, 1f, 1f, 0f);
        imgButton200.color = new Color(1f, 1f, 1f, 0f);
        imgButton300.color = new Color(1f, 1f, 1f, 0f);
        imgButton500.color = new Color(1f, 1f, 1f, 0f);
        imgButton1000.color = new Color(1f, 1f, 1f, 0f);
        imgButton2000.color = new Color(1f, 1f, 1f, 0f);
        imgButton3000.color = new Color(1f, 1f, 1f, 0f);

        nStakes = 10;
        // The money amount depends on GlobalStaticData.roomtype: 0 gives 10 and any other value
        // gives 30, both shown without separators.
        nMoney = GlobalStaticData.roomtype == 0 ? 10 : 30;
        textMaxMoney.text = string.Format("{0}", nMoney);

    }

    public void Button100()
    {
        imgButton10.color = new Color(1f, 1f, 1f, 0f);
        imgButton100.color = new Color(1f, 1f, 1f, 1f);
        imgButton200.color = new Color(1f, 1f, 1f, 0f);
        imgButton300.color = new Color(1f, 1f, 1f, 0f);
        imgButton500.color = new Color(1f, 1f, 1f, 0f);
        imgButton1000.color = new Color(1f, 1f, 1f, 0f);
        imgButton2000.color = new Color(1f, 1f, 1f, 0f);
        imgButton3000.color = new Color(1f, 1f, 1f, 0f);

        nStakes = 100;
        // Room type 0 gives 100, shown as "100"; any other room type gives 10000, shown as
        // "10,000" with the current culture's separator.
        nMoney = GlobalStaticData.roomtype == 0 ? 100 : 10000;
        textMaxMoney.text = string.Format("{0:N0}", nMoney);

    }

    public void Button200()
    {
        imgButton10.color = new Color(1f, 1f, 1f, 0f);
        imgButton100.color = new Color(1f, 1f, 1f, 0f);
        imgButton200.color = new Color(1f, 1f, 1f, 1f);
        imgButton300.color = new Color(1f, 1f, 1f, 0f);
        imgButton500.color = new Color(1f, 1f, 1f, 0f);
        imgButton1000.color = new Color(1f, 1f, 1f, 0f);
        imgButton2000.color = new Color(1f, 1f, 1f, 0f);
        imgButton3000.color = new Color(1f, 1f, 1f, 0f);

        nStakes = 200;
        // From the 200 tier upward the money is fixed at 100 times the stake and does not depend
        // on roomtype (for example 200 → 20000, 3000 → 300000).
        nMoney = 20000;
        textMaxMoney.text = string.Format("{0:N0}", nMoney);
    }

    public void Button300()
    {
        imgButton10.color = new Color(1f, 1f, 1f, 0f);
        imgButton100.color = new Color(1f, 1f, 1f, 0f);
        imgButton200.color = new Color(1f, 1f, 1f, 0f);
        imgButton300.color = new Color(1f, 1f, 1f, 1f);
        imgButton500.color = new Color(1f, 1f, 1f, 0f);
        imgButton1000.color = new Color(1f, 1f, 1f, 0f);
        imgButton2000.color = new Color(1f, 1f, 1f, 0f);
        imgButton3000.color = new Color(1f, 1f, 1f, 0f);

        nStakes = 300;
        nMoney = 30000;
        textMaxMoney.text = string.Format("{0:N0}", nMoney);
    }

    public void Button500()
    {
        imgButton10.color = new Color(1f, 1f, 1f, 0f);
        imgButton100.color = new Color(1f, 1f, 1f, 0f);
        imgButton200.color = new Color(1f, 1f, 1f, 0f);
        imgButton300.color = new Color(1f, 1f, 1f, 0f);
        imgButton500.color = new Color(1f, 1f, 1f, 1f);
        imgButton1000.color = new Color(1f, 1f, 1f, 0f);
        imgButton2000.color = new Color(1f, 1f, 1f, 0f);
        imgButton3000.color = new Color(1f, 1f, 1f, 0f);

        nStakes = 500;
        nMoney = 50000;
        textMaxMoney.text = string.Format("{0:N0}", nMoney);
    }

    public void Button1000()
    {
        imgButton10.color = new Color(1f, 1f, 1f, 0f);
        imgButton100.color = new Color(1f, 1f, 1f, 0f);
        imgButton200.color = new Color(1f, 1f, 1f, 0f);
        imgButton300.color = new Color(1f, 1f, 1f, 0f);
        imgButton500.color = new Color(1f, 1f, 1f, 0f);
        imgButton1000.color = new Color(1f, 1f, 1f, 1f);
        imgButton2000.color = new Color(1f, 1f, 1f, 0f);
        imgButton3000.color = new Color(1f, 1f, 1f, 0f);

        nStakes = 1000;
        nMoney = 100000;
        textMaxMoney.text = string.Format("{0:N0}", nMoney);
    }

    public void Button2000()
    {
        imgButton10.color = new Color(1f, 1f, 1f, 0f);
        imgButton100.color = new Color(1f, 1f, 1f, 0f);
        imgButton200.color = new Color(1f, 1f, 1f, 0f);
        imgButton300.color = new Color(1f, 1f, 1f, 0f);
        imgButton500.color = new Color(1f, 1f, 1f, 0f);
        imgButton1000.color = new Color(1f, 1f, 1f, 0f);
        imgButton2000.color = new Color(1f, 1f, 1f, 1f);
        imgButton3000.color = new Color(1f, 1f, 1f, 0f);

        nStakes = 2000;
        nMoney = 200000;
        textMaxMoney.text = string.Format("{0:N0}", nMoney);
    }

    public void Button3000()
    {
        imgButton10.color = new Color(1f, 1f, 1f, 0f);
        imgButton100.color = new Color(1f, 1f, 1f, 0f);
        imgButton200.color = new Color(1f, 1f, 1f, 0f);
        imgButton300.color = new Color(1f, 1f, 1f, 0f);
        imgButton500.color = new Color(1f, 1f, 1f, 0f);
        imgButton1000.color = new Color(1f, 1f, 1f, 0f);
        imgButton2000.color = new Color(1f, 1f, 1f, 0f);
        imgButton3000.color = new Color(1f, 1f, 1f, 1f);

        nStakes = 3000;
        nMoney = 300000;
        textMaxMoney.text = string.Format("{0:N0}", nMoney);
    }

    /// <summary>
    /// When isGosu is true, this applies the same state as Button200 and hides the covers.
    /// Otherwise it applies the 10-tier highlight and shows the covers. In that second case nMoney
    /// is always 10, even when roomtype is not 0, where Button10 would give 30.
    /// </summary>
    private void SetChannel(bool isGosu)
    {
        imgCover1.gameObject.SetActive(!isGosu);
        imgCover2.gameObject.SetActive(!isGosu);

        if (isGosu)
        {
            imgButton10.color = new Color(1f, 1f, 1f, 0f);
            imgButton100.color = new Color(1f, 1f, 1f, 0f);
            imgButton200.color = new Color(1f, 1f, 1f, 1f);
            imgButton300.color = new Color(1f, 1f, 1f, 0f);
            imgButton500.color = new Color(1f, 1f, 1f, 0f);
            imgButton1000.color = new Color(1f, 1f, 1f, 0f);
            imgButton2000.color = new Color(1f, 1f, 1f, 0f);
            imgButton3000.color = new Color(1f, 1f, 1f, 0f);

            nStakes = 200;
            nMoney = 20000;
            textMaxMoney.text = string.Format("{0:N0}", nMoney);
        }
        else
        {
            imgButton10.color = new Color(1f, 1f, 1f, 1f);
            imgButton100.color = new Color(1f, 1f, 1f, 0f);
            imgButton200.color = new Color(1f, 1f, 1f, 0f);
            imgButton300.color = new Color(1f, 1f, 1f, 0f);
            imgButton500.color = new Color(1f, 1f, 1f, 0f);
            imgButton1000.color = new Color(1f, 1f, 1f, 0f);
            imgButton2000.color = new Color(1f, 1f, 1f, 0f);
            imgButton3000.color = new Color(1f, 1f, 1f, 0f);

            nStakes = 10;
            nMoney = 10;
            textMaxMoney.text = string.Format("{0}", nMoney);
        }
    }
}
