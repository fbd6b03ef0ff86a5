/*
 * Scrolls the room list, one room per row with 13 rows visible, by a whole-row index. Update
 * recomputes the range from the child count each frame, clamps the index, positions the content
 * and syncs the scrollbar. The handlers only change the index or the drag flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectRoomListB : MonoBehaviour
{
	[SerializeField]
	private Transform parentScrollView;

	[SerializeField]
	private Transform parentContents;

	[SerializeField]
	private Scrollbar scrollBar;

	[SerializeField]
	private GameObject scrollHandle;

	private const float fGAP = 34;

	private const float fSCROLL_MIN = 29;
	private const int nSHOW_OBJECT = 13;

	private bool bDragStart;
	private int nCurrentNumber;
	private int nMaxNumber;

	private void Update()
	{
		// Example: 160 rooms give 147 scroll positions; with 13 or fewer rooms nMaxScroll is zero
		// or less and the index is not clamped.
		nMaxNumber = parentContents.childCount;
		int nMaxScroll = nMaxNumber - nSHOW_OBJECT;

		if (nMaxScroll > 0)
		{
			nCurrentNumber = Mathf.Clamp(nCurrentNumber, 0, nMaxScroll);
		}

		// Each row step moves the content 34 units. Example: index 10 gives 29 + 340 = 369.
		parentScrollView.localPosition = new Vector3(parentScrollView.localPosition.x, fSCROLL_MIN + (nCurrentNumber * fGAP), 0);

		if (bDragStart == true)
		{
			// While dragging, the scrollbar maps onto 0..nMaxScroll with truncation. Otherwise the
			// index sets the scrollbar.
			nCurrentNumber = (int)Mathf.Lerp(0, nMaxScroll, scrollBar.value);
		}
		else
		{
			scrollBar.value = (float)nCurrentNumber / nMaxScroll;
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
		// A page moves 12 rows, one fewer than fit, so the last row of the old view stays visible.
		nCurrentNumber -= (nSHOW_OBJECT-1);
	}

	public void ScrollDown()
	{
		nCurrentNumber += (nSHOW_OBJECT - 1);
	}

	public void ScrollDrag(bool _b)
	{
		bDragStart = _b;
	}
}
