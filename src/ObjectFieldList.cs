/*
 * Maps card months to table slots and searches all slots for cards. The static offsets set how
 * cards fan out in a stack and how far they bump when one lands.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectFieldList : MonoBehaviour
{
	[SerializeField]
	private List<ObjectField> listObjectField;
	public static Vector3 vCardOffset = new Vector3(15f, -10f, -1f);
	public static Vector3 vCardOffestBet = new Vector3(-3f, 3f, 0f);

	public void Init()
	{
		foreach (ObjectField item in listObjectField)
		{
			item.Init();
		}
	}

	public int GetIndex(int _month, bool _bStart13 = false)
	{
		for (int i = 0; i < listObjectField.Count; i++)
		{
			// A month-13 request with _bStart13 skips matching slots; otherwise the first empty
			// slot is claimed by setting its month, and if none is empty slot 0 is returned.
			if (listObjectField[i].GetCardMonth() == _month && (_month != 13 || !_bStart13))
			{
				return i;
			}
		}
		for (int j = 0; j < listObjectField.Count; j++)
		{
			if (listObjectField[j].GetChildCount() == 0)
			{
				listObjectField[j].SetCardMonth(_month);
				return j;
			}
		}
		return 0;
	}

	public ObjectField GetField(int _nIdx)
	{
		return listObjectField[_nIdx];
	}

	public Vector3 GetPositionOffset(int _nIdx)
	{
		// Offset of the top card: with three children it is vCardOffset times 2, (30, -20, -2).
		return vCardOffset * (listObjectField[_nIdx].GetChildCount() - 1);
	}

	public ObjectCard FindObjectCard(string _cardState)
	{
		for (int i = 0; i < listObjectField.Count; i++)
		{
			ObjectCard objectCard = listObjectField[i].FindObjectCard(_cardState);
			if (objectCard != null)
			{
				return objectCard;
			}
		}
		return null;
	}

	public bool FindCardMonth(int _cardMonth)
	{
		for (int i = 0; i < listObjectField.Count; i++)
		{
			if (listObjectField[i].GetCardMonth() == _cardMonth)
			{
				return true;
			}
		}
		return false;
	}
}
