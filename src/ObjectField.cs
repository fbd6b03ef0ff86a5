/*
 * One table slot whose child transforms are stacked cards; it keeps the month it holds, clears it
 * when emptied, and re-lays the stack when cards leave.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectField : MonoBehaviour
{
	[SerializeField]
	private int cardMonth;
	[SerializeField]
	private int nCurrentChildCount;

	public void Init()
	{
		foreach (Transform item in transform)
		{
			Destroy(item.gameObject);
		}
		cardMonth = 0;
		nCurrentChildCount = 0;
	}

	private void Update()
	{
		if (GetChildCount() == 0)
		{
			cardMonth = 0;
		}
		RefreshField();
	}

	public int GetChildCount()
	{
		return transform.childCount;
	}

	public void RefreshField()
	{
		int childCount = GetChildCount();
		// Only a drop in child count re-lays cards, at vCardOffset times index, e.g. child 2 at
		// (30, -20, -2).
		if (nCurrentChildCount > childCount)
		{
			for (int i = 0; i < childCount; i++)
			{
				transform.GetChild(i).localPosition = ObjectFieldList.vCardOffset * i;
			}
		}
		nCurrentChildCount = childCount;
	}

	public int GetCardMonth()
	{
		return cardMonth;
	}

	public void SetCardMonth(int _cardMonth)
	{
		cardMonth = _cardMonth;
	}

	public ObjectCard FindObjectCard(string _cardState)
	{
		// Searches from the top card down and compares suffix-free states.
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			ObjectCard objectCard = transform.GetChild(i).GetComponent<ObjectCard>();
			if (objectCard.GetCardState() == _cardState)
			{
				return objectCard;
			}
		}
		return null;
	}
}
