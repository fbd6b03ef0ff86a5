/*
 * Builds the lobby player list and scrolls it by a whole-row index. SetUser replaces all rows,
 * either with a bot and the local user in one room mode or with the server's user list. Button and
 * drag handlers only change the index or the drag flag. Update clamps the index, moves the content
 * and keeps the scrollbar in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectPlayerList : MonoBehaviour
{
	[SerializeField]
	private Transform parentScrollView;

	[SerializeField]
	private Transform parentContents;

	[SerializeField]
	private ObjectPlayer prefObjectPlayer;

	[SerializeField]
	private Scrollbar scrollBar;

	[SerializeField]
	private GameObject scrollHandle;

	[SerializeField]
	private GameObject[] scroll;

	private List<ObjectPlayer> objPlayerList = new List<ObjectPlayer>();

	private const float fGAP = 27;

	private const float fSCROLL_MIN = 29;
	private const int nSHOW_OBJECT = 6;

	private bool bDragStart;
	private int nCurrentNumber;
	private int nMaxNumber;

	public void SetUser(SocketData.Lobby.responseUserListData _userdata)
	{

		// Earlier rows are destroyed first, so repeated calls replace the list instead of adding
		// to it.
		for (int i = 0; i < objPlayerList.Count; i++)
		{
			Destroy(objPlayerList[i].gameObject);
		}

		objPlayerList.Clear();

		string[] gdata = GlobalStaticData.arguments;

		// This is the same mode test as in ObjectRoomManager. It lists only the bot and the local
		// user and hides the scroll controls.
		if (GlobalStaticData.roomtype == 0 || (gdata.Length > 3 && gdata[3] == "0"))
		{
			ObjectPlayer objPlayer = Instantiate(prefObjectPlayer, parentContents);
			objPlayer.SetPlayer(GlobalStaticData.szHasuBotName, GlobalStaticData.szHasuBotMoney);
			objPlayerList.Add(objPlayer);

			ObjectPlayer objHuman = Instantiate(prefObjectPlayer, parentContents);
			objHuman.SetPlayer(UserManager.Instance.str_nickname, string.Format("{0}", UserManager.Instance.n_money));
			objPlayerList.Add(objHuman);		

			nMaxNumber = 2;

			for (int i = 0; i < scroll.Length; i++)
			{
				scroll[i].SetActive(false);
			}

			return;
		}

		for (int i = 0; i < scroll.Length; i++)
		{
			scroll[i].SetActive(true);
		}

		for (int i = 0; i < _userdata.userList.Length; i++)
		{
			ObjectPlayer objPlayer = Instantiate(prefObjectPlayer, parentContents);
			objPlayer.SetPlayer(_userdata.userList[i].mem_nickname, _userdata.userList[i].mem_money);
			objPlayerList.Add(objPlayer);
		}

		// Six rows fit at once. Example: 10 players give scroll positions 0 to 4. With six or
		// fewer players the value is zero or less, and Update pins the index to 0.
		nMaxNumber = objPlayerList.Count - nSHOW_OBJECT;
	}

	private void Update()
	{
		if (objPlayerList.Count == 0)
			return;

		// The buttons change nCurrentNumber without limits, so it is clamped here to 0..nMaxNumber
		// before it is used.
		if (nCurrentNumber < 0)
			nCurrentNumber = 0;

		if (nMaxNumber > 0)
		{
			if (nCurrentNumber > nMaxNumber)
				nCurrentNumber = nMaxNumber;
		}
		else
			nCurrentNumber = 0;

        // Each step moves the content up by one 27-unit row. Example: index 3 places it at 29 + 81
        // = 110.
        parentScrollView.localPosition = new Vector3(parentScrollView.localPosition.x, fSCROLL_MIN + (nCurrentNumber * fGAP), 0);

		if (bDragStart == true)
		{
			// While dragging, the scrollbar drives the index and the cast truncates it. Example:
			// value 0.5 with nMaxNumber 4 gives 2. Otherwise the index drives the scrollbar.
			nCurrentNumber = (int)Mathf.Lerp(0, nMaxNumber, scrollBar.value);
		}
		else
		{
			// A list that cannot scroll keeps the scrollbar at the top.
			scrollBar.value = (float)nCurrentNumber / Mathf.Max(nMaxNumber, 1);
		}
	}

	public void ButtonScrollUp()
	{
		--nCurrentNumber;
	}

	public void ButtonScrollDown()
	{
		++nCurrentNumber;
	}

	public void ButtonScroll()
	{
		// A click on the track pages by 5 rows, up or down depending on whether it lands above the
		// handle. The z of 100 is the depth ScreenToWorldPoint projects to.
		Vector3 _mousePosition = Input.mousePosition;
		_mousePosition.z = 100;
		_mousePosition = Camera.main.ScreenToWorldPoint(_mousePosition);

		if (_mousePosition.y > scrollHandle.transform.position.y)
		{
			ScrollUp();
		}
		else
		{
			ScrollDown();
		}
	}

	public void ScrollUp()
	{
		nCurrentNumber -= 5;
	}

	public void ScrollDown()
	{
		nCurrentNumber += 5;
	}

	public void ScrollDrag(bool _b)
	{
		bDragStart = _b;
	}
}
