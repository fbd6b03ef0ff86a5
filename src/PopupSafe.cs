/*
 * Safe popup with two tabs: one sends deposit and withdrawal requests, the other lists the safe's
 * history. Balances are read from UserManager's n_money and n_coffers, and every change is sent to
 * SocketManager as a request. SetMoneyText and SetLog are public refreshers that callers run with
 * new data; this popup does not change balances itself. The history list scrolls one whole row at
 * a time. nCurrentNumber is the index of the top visible row. Update clamps it to 0..nMaxNumber
 * each frame, moves the content up fGAP per row and keeps the scrollbar in step, reading from the
 * scrollbar instead while a drag is active.
 */
using SocketData.Lobby;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupSafe : MonoBehaviour
{
    [Header("Deposit Or Withdraw Field")]
    [SerializeField] InputField inputMoney;
    [SerializeField] Text textGameMoney;
    [SerializeField] Text textAllMoney;
    [SerializeField] Text textSafeMoney;
    [SerializeField] GameObject objTapMoney;
    [SerializeField] GameObject objTapLog;
    [SerializeField] MouseOverSprite objButtonMoney;
    [SerializeField] MouseOverSprite objButtonLog;

    [Header("Log Field")]
    [SerializeField] [Space(10f)] GameObject prefabLog;
    [SerializeField] GameObject objScroll;
    [SerializeField] Transform parentScrollView;
    [SerializeField] Transform parentContents;
    [SerializeField] Scrollbar scrollBar;
    [SerializeField] GameObject scrollHandle;

    // 컨텐츠 간 gap
    private const float fGAP = 22f;
    // 보여지는 오브젝트
    private const int nSHOW_OBJECT = 5;
    // 드래그 시작
    private bool bDragStart = false;

    /// <summary>
    /// Index of the top visible log row; the arrow buttons change it freely and Update pulls it
    /// back into range.
    /// </summary>
    private int nCurrentNumber = 0;
    /// <summary>
    /// Number of log rows beyond the visible ones; 0 or less means the list fits and cannot scroll.
    /// </summary>
    private int nMaxNumber = 0;

    System.Action actionClose = null;

    /// <summary>
    /// Stays null until SetLog first runs, and Update does nothing before then.
    /// </summary>
    SocketData.Lobby.responseCoffersLogData setdata;

    void Awake()
    {
        objTapMoney.SetActive(true);
        objTapLog.SetActive(false);

        SetMoneyText();
    }

    /// <summary>
    /// Close Action
    /// </summary>
    /// <param name="_action"></param>
    public void SetCloseAction(System.Action _action)
    {
        actionClose = _action;
    }

    void Update()
    {
        // The position is set from the index clamped this frame; an index read from a drag is
        // applied on the next frame.
        if (setdata == null) return;

        if (nCurrentNumber < 0) nCurrentNumber = 0;
        if (nMaxNumber > 0)
        {
            if (nCurrentNumber > nMaxNumber) nCurrentNumber = nMaxNumber;
        }
        else
        {
            nCurrentNumber = 0;
        }

        parentScrollView.localPosition = new Vector3(parentScrollView.localPosition.x, nCurrentNumber * fGAP, 0f);

        // While dragging, the bar value is turned into a whole row index and written back, so the
        // handle snaps to rows. For example, 12 logs give nMaxNumber 7; value 0.5 gives Lerp 3.5,
        // truncated to 3, and the bar is set to 3/7 ≈ 0.43.
        if (bDragStart) nCurrentNumber = (int)Mathf.Lerp(0f, nMaxNumber, scrollBar.value);
        // When nMaxNumber is 0 or less the value written to the scrollbar is 0.
        scrollBar.value = (float)nCurrentNumber / Mathf.Max(nMaxNumber, 1);
    }

    /// <summary>
    /// 닫기
    /// </summary>
    public void ButtonClose()
    {
        // The close callback runs at most once and is cleared before the popup is destroyed.
        if (actionClose != null)
        {
            actionClose();
            actionClose = null;
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// 탭 - 입출금
    /// </summary>
    public void ButtonTapMoney()
    {
        objButtonMoney.OnPointerExit(null);
        objTapMoney.gameObject.SetActive(true);
        objTapLog.gameObject.SetActive(false);
    }

    /// <summary>
    /// 탭 - 기록
    /// </summary>
    public void ButtonTapLog()
    {
        objButtonLog.OnPointerExit(null);
        objTapMoney.gameObject.SetActive(false);
        objTapLog.gameObject.SetActive(true);

        // History is requested again each time the log tab opens; the rows are built when SetLog
        // receives the reply.
        SocketManager.Instance.requestCoffersLog();
    }

    public void SetMoneyText()
    {
        long n_game_money = UserManager.Instance.n_money;
        long n_safe_money = UserManager.Instance.n_coffers;
        // The total shown is the game money plus the safe money.
        long n_all_money = n_game_money + n_safe_money;

        textGameMoney.text = string.Format("{0:N0}", n_game_money == 0 ? 0 : n_game_money);
        textSafeMoney.text = string.Format("{0:N0}", n_safe_money == 0 ? 0 : n_safe_money);
        textAllMoney.text = string.Format("{0:N0}", n_all_money == 0 ? 0 : n_all_money);
    }

    public void SetLog(SocketData.Lobby.responseCoffersLogData data)
    {
        setdata = data;

        // Existing rows are removed from the last index down, so the remaining indexes stay valid
        // while the loop runs.
        for (int i = parentContents.childCount - 1; i >= 0; i--)
        {
            Destroy(parentContents.GetChild(i).gameObject);
        }
        Debug.Log("data.logData.Length : " + data.logData.Length);
        for (int i = 0; i < data.logData.Length; i++)
        {
            string date = data.logData[i].mem_datetime;
            long nMoney = data.logData[i].mem_coffers;
            long nType = data.logData[i].mem_is_input;

            GameObject obj = Instantiate(prefabLog, parentContents);
            obj.transform.Find("TextDate").GetComponent<Text>().text = date;
            obj.transform.Find("TextMoney").GetComponent<Text>().text = string.Format("{0:N0}백만알", nMoney == 0 ? 0 : nMoney);
            // A mem_is_input value of 1 shows the withdrawal label; any other value shows the
            // deposit label.
            obj.transform.Find("TextType").GetComponent<Text>().text = nType == 1 ? "출금" : "입금";
        }

        // For example, 3 entries give -2, so the scroll control is hidden and Update holds the
        // index at 0; 8 entries give 3 scrollable rows.
        nMaxNumber = setdata.logData.Length - nSHOW_OBJECT;
        objScroll.SetActive(nMaxNumber > 0);
    }

    //******************************************
    //  ScrollButton
    //******************************************	
    public void ButtonScroll()
    {
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 100f;
        // The click is mapped to world space at depth 100. A click above the scroll handle moves
        // the list up one row, and any other click moves it down one row.
        mousePos = Camera.main.ScreenToWorldPoint(mousePos);
        if (mousePos.y > scrollHandle.transform.position.y)
        {
            ButtonScrollUp();
        }
        else
        {
            ButtonScrollDown();
        }
    }

    public void ButtonScrollUp()
    {
        nCurrentNumber--;
    }

    public void ButtonScrollDown()
    {
        nCurrentNumber++;
    }

    public void ScrollDrag(bool _b)
    {
        bDragStart = _b;
    }

    //******************************************
    //  입출금 Button
    //******************************************	

    public void ButtonInput()
    {
        if (inputMoney.text == "" || inputMoney.text == "0")
        {
            Instantiate((GameObject)Resources.Load("Prefabs/PopupUI/PopupMessage"), transform).GetComponent<PopupMessage>().SetText("0 백만알을 입금할 수는 없습니다.");
            return;
        }
        // Any text other than empty and "0" is parsed as a whole number and sent; the displayed
        // balances change only when SetMoneyText is called again.
        SocketManager.Instance.RequestCoffersDeposit(long.Parse(inputMoney.text));
    }

    public void ButtonOutput()
    {
        if (inputMoney.text == "" || inputMoney.text == "0")
        {
            Instantiate((GameObject)Resources.Load("Prefabs/PopupUI/PopupMessage"), transform).GetComponent<PopupMessage>().SetText("0 백만알을 출금할 수는 없습니다.");
            return;
        }
        SocketManager.Instance.RequestCoffersWithDraw(long.Parse(inputMoney.text));
    }

    public void ButtonCancel()
    {
        inputMoney.text = "0";
    }

    public void ButtonAllInput()
    {

        // With a zero balance no request is sent; otherwise the whole game balance is deposited.
        if (UserManager.Instance.n_money == 0)
            return;

        SocketManager.Instance.RequestCoffersDeposit(UserManager.Instance.n_money);
    }

    public void ButtonAllOutput()
    {
        if (UserManager.Instance.n_coffers == 0)
            return;

        SocketManager.Instance.RequestCoffersWithDraw(UserManager.Instance.n_coffers);
    }

    public void Button1()
    {
        // An empty field counts as 0. Each quick-add button adds its name's number times 10000, so
        // Button1 adds 10000 and Button50 adds 500000; for example "20000" plus Button3 becomes
        // "50000".
        if (inputMoney.text == "")
            inputMoney.text = "0";

        inputMoney.text = string.Format("{0}", long.Parse(inputMoney.text) + 10000);
    }

    public void Button3()
    {
        if (inputMoney.text == "")
            inputMoney.text = "0";

        inputMoney.text = string.Format("{0}", long.Parse(inputMoney.text) + 30000);

    }
    public void Button5()
    {
        if (inputMoney.text == "")
            inputMoney.text = "0";

        inputMoney.text = string.Format("{0}", long.Parse(inputMoney.text) + 50000);


    }

    public void Button10()
    {
        if (inputMoney.text == "")
            inputMoney.text = "0";

        inputMoney.text = string.Format("{0}", long.Parse(inputMoney.text) + 100000);

    }

    public void Button30()
    {
        if (inputMoney.text == "")
            inputMoney.text = "0";

        inputMoney.text = string.Format("{0}", long.Parse(inputMoney.text) + 300000);

    }

    public void Button50()
    {
        if (inputMoney.text == "")
            inputMoney.text = "0";

        inputMoney.text = string.Format("{0}", long.Parse(inputMoney.text) + 500000);

    }

}
