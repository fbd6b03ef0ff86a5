/*
 * Scrolls the room grid, which shows four rooms per line and two lines at a time, by a whole-line
 * index. Update recomputes the range from the current child count each frame, clamps the index,
 * positions the content and syncs the scrollbar. The handlers only change the index or the drag
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectRoomListA : MonoBehaviour
{
	[SerializeField]
	private Transform parentScrollView;

	[SerializeField]
	private Transform parentContents;

	[SerializeField]
	private Scrollbar scrollBar;

	[SerializeField]
	private GameObject scrollHandle;

	private const int nSHOW_LINES = 2;
	private const float fGAP = 166;
	private const float fSCROLL_MIN = 29;

	private bool bDragStart;
	private int nCurrentNumber;
	private int nMaxNumber;

	private void Update()
	{
		// Example: 160 children give (160+3)/4 = 40 lines, so 38 scroll positions past the first
		// two.
		nMaxNumber = (parentContents.childCount + 3) / 4;
		// This is the number of lines that can sit above the visible two. Clamping applies only
		// when it is positive.
		int nMaxScroll = nMaxNumber - nSHOW_LINES;

		if (nMaxScroll > 0)
		{
			nCurrentNumber = Mathf.Clamp(nCurrentNumber, 0, nMaxScroll);
		}

		// Each line step moves the content 166 units. Example: index 5 gives 29 + 830 = 859.
		parentScrollView.localPosition = new Vector3(parentScrollView.localPosition.x, fSCROLL_MIN + (nCurrentNumber * fGAP), 0);

		if (bDragStart == true)
		{
			// While dragging, the scrollbar value is mapped onto 0..nMaxScroll and truncated.
			// Otherwise the scrollbar is set from the index.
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

		if(_mousePosition.y > scrollHandle.transform.position.y)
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
		// Paging moves by the two visible lines.
		nCurrentNumber -= nSHOW_LINES;
	}

	public void ScrollDown()
	{
		nCurrentNumber += nSHOW_LINES;
	}

	public void ScrollDrag(bool _b)
	{
		bDragStart = _b;
	}
}
