/*
 * Reward popup with two tabs. The use tab mirrors the user's game money and reward balance from
 * UserManager every frame, and the list tab asks the server for reward history. SetLog rebuilds
 * the list rows from a response and works out how far the five-row window can scroll. The up/down
 * buttons, track clicks and scrollbar drag only adjust nCurrentNumber; Update clamps it each frame
 * and moves the content and the scrollbar from it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupReward : MonoBehaviour
{
    [Header("Use Field")]
    [SerializeField] GameObject objTapUse;
    [SerializeField] GameObject objTapList;
    [SerializeField] Text textGameMoney;
    [SerializeField] Text textRewardMoney;
    [SerializeField] Text textUseMoney;
    [SerializeField] MouseOverSprite objButtonUse;
    [SerializeField] MouseOverSprite objButtonList;
    [SerializeField] Image imgButtonRewardUse;

    [Header("Log Field")]
    [Space(10f)]
    [SerializeField] GameObject prefabLog;
    [SerializeField] GameObject objScroll;
    [SerializeField] Transform parentScrollView;
    [SerializeField] Transform parentContents;
    [SerializeField] Scrollbar scrollBar;
    [SerializeField] GameObject scrollHandle;

    /// <summary>
    /// Height of one log row in local units and the number of rows visible at once; the content
    /// offset is the top row index times fGAP.
    /// </summary>
    private const float fGAP = 22;
    private const int nSHOW_OBJECT = 5;

    private bool bDragStart = false;
    /// <summary>
    /// nCurrentNumber is the index of the top visible row. nMaxNumber is the entry count minus
    /// nSHOW_OBJECT and can be zero or negative.
    /// </summary>
    private int nCurrentNumber = 0;
    private int nMaxNumber = 0;

    private SocketData.Lobby.responseRewardLogData setdata;

    private void Awake()
    {
        objTapUse.SetActive(true);
        objTapList.SetActive(false);
    }

    private void Update()
    {
        long n_money = UserManager.Instance.n_money;
        long n_reward = UserManager.Instance.n_reward;
        // Negative balances display as 0, and N0 adds group separators, e.g. 1234567 shows as
        // "1,234,567".
        textGameMoney.text = string.Format("{0:N0}", n_money > 0 ? n_money : 0);
        textRewardMoney.text = textUseMoney.text = string.Format("{0:N0}", n_reward > 0 ? n_reward : 0);

        // Without a positive reward the use button stops receiving clicks.
        imgButtonRewardUse.raycastTarget = n_reward > 0;

        // Until the first SetLog, Update stops here after refreshing the balance labels.
        if (setdata == null)
            return;

        if (nCurrentNumber < 0)
            nCurrentNumber = 0;

        // Clamps to the range 0 to nMaxNumber when there are more than five rows, otherwise pins
        // to 0. With 8 rows nMaxNumber is 3, so an index of 4 gives 4+5 > 8 and drops to 3; the
        // content then moves up 3×22 = 66 and the bar reads 3/3 = 1. While dragging, the bar value
        // is turned into a truncated row index and written back, so the bar snaps to row steps and
        // the new offset shows on the next frame.
        if (setdata.logData.Length > nSHOW_OBJECT)
        {
            if (nCurrentNumber + nSHOW_OBJECT > setdata.logData.Length)
                nCurrentNumber = nMaxNumber;
        }
        else
        {
            nCurrentNumber = 0;
        }

        // 스크롤 이동
        parentScrollView.localPosition = new Vector3(parentScrollView.localPosition.x, nCurrentNumber * fGAP, 0);

        // 스크롤바 이동
        if(bDragStart)
            nCurrentNumber = (int)Mathf.Lerp(0, nMaxNumber, scrollBar.value);

        // When nMaxNumber is 0 or negative objScroll is hidden, and the value written is 0.
        scrollBar.value = (float)nCurrentNumber / Mathf.Max(nMaxNumber, 1);
    }

    public void ButtonUse()
    {
        // Requests use of the entire current reward balance in one call.
        SocketManager.Instance.RequestUseReward(UserManager.Instance.n_reward);
    }

    public void ButtonClose()
    {
        Destroy(gameObject);
    }

    public void ButtonRewardUse()
    {
        objButtonUse.OnPointerExit(null);
        objTapUse.SetActive(true);
        objTapList.SetActive(false);
    }

    public void ButtonRewardList()
    {
        objButtonList.OnPointerExit(null);
        objTapUse.SetActive(false);
        objTapList.SetActive(true);
        SocketManager.Instance.requestRewardLog();
    }

    //-----------------------------------------------------------------------------

    public void SetLog(SocketData.Lobby.responseRewardLogData data)
    {
        // Stored so Update can clamp the scroll index against this log's length.
        setdata = data;

        // 클리어
        for (int i = parentContents.childCount -1; i >= 0 ; i--)
            Destroy(parentContents.GetChild(i).gameObject);

        // 추가
        for (int i = 0; i < data.logData.Length; i++)
        {
            string sz_date = data.logData[i].mem_addDate;
            long   n_money = data.logData[i].mem_reward_money;
            // Each row is a prefabLog instance, which must contain children named TextDate and
            // TextMoney. The amount gets N0 grouping and a fixed suffix.
            GameObject obj = Instantiate(prefabLog, parentContents);
            obj.transform.Find("TextDate").GetComponent<Text>().text = sz_date;
            obj.transform.Find("TextMoney").GetComponent<Text>().text = string.Format("{0:N0}백만알", n_money);

            //날짜, 금액
        }

        nMaxNumber = data.logData.Length - nSHOW_OBJECT;

        // The scroll controls appear only when there are more than five entries.
        objScroll.SetActive(nMaxNumber > 0);
    }

    public void ButtonScrollUp()
    {
        nCurrentNumber--;
    }

    public void ButtonScrollDown()
    {
        nCurrentNumber++;
    }

    public void ButtonScroll()
    {
        Vector3 mousePosition = Input.mousePosition;
        mousePosition.z = 100.0f;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

        // A click above the handle scrolls up one row and a click below it scrolls down one row.
        // The index may step out of range here, and Update pulls it back.
        if (mousePosition.y > scrollHandle.transform.position.y)
            ButtonScrollUp();
        else
            ButtonScrollDown();
    }

    public void ScrollDrag(bool _b)
    {
        // While true, Update takes the scroll index from the scrollbar instead of the other way
        // round.
        bDragStart = _b;
    }
}
