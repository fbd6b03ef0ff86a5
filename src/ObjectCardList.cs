/*
 * Holds the dealt card objects plus a shuffled pool of the 50 full card states. SetCard resolves a
 * short state such as "1_1" to one specific full state from the pool and removes it, so the next
 * identical request gets the other copy, then passes it to the indexed card. ShowRandomCard draws
 * from whatever is left in the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectCardList : MonoBehaviour
{
	[SerializeField]
	private List<ObjectCard> listCards;
	private List<string> listCardOrder = new List<string>();

	private void Awake()
	{
		listCardOrder.Clear();
		listCardOrder.Add("1_100");
		listCardOrder.Add("1_5");
		listCardOrder.Add("1_1_A");
		listCardOrder.Add("1_1_B");
		listCardOrder.Add("2_10");
		listCardOrder.Add("2_5");
		listCardOrder.Add("2_1_A");
		listCardOrder.Add("2_1_B");
		listCardOrder.Add("3_100");
		listCardOrder.Add("3_5");
		listCardOrder.Add("3_1_A");
		listCardOrder.Add("3_1_B");
		listCardOrder.Add("4_10");
		listCardOrder.Add("4_5");
		listCardOrder.Add("4_1_A");
		listCardOrder.Add("4_1_B");
		listCardOrder.Add("5_10");
		listCardOrder.Add("5_5");
		listCardOrder.Add("5_1_A");
		listCardOrder.Add("5_1_B");
		listCardOrder.Add("6_10");
		listCardOrder.Add("6_5");
		listCardOrder.Add("6_1_A");
		listCardOrder.Add("6_1_B");
		listCardOrder.Add("7_10");
		listCardOrder.Add("7_5");
		listCardOrder.Add("7_1_A");
		listCardOrder.Add("7_1_B");
		listCardOrder.Add("8_100");
		listCardOrder.Add("8_10");
		listCardOrder.Add("8_1_A");
		listCardOrder.Add("8_1_B");
		listCardOrder.Add("9_10");
		listCardOrder.Add("9_5");
		listCardOrder.Add("9_1_A");
		listCardOrder.Add("9_1_B");
		listCardOrder.Add("10_10");
		listCardOrder.Add("10_5");
		listCardOrder.Add("10_1_A");
		listCardOrder.Add("10_1_B");
		listCardOrder.Add("11_100");
		listCardOrder.Add("11_2");
		listCardOrder.Add("11_1_A");
		listCardOrder.Add("11_1_B");
		listCardOrder.Add("12_100");
		listCardOrder.Add("12_10");
		listCardOrder.Add("12_5");
		listCardOrder.Add("12_2");
		listCardOrder.Add("13_2");
		listCardOrder.Add("13_3");
		ExtraFunction.ShuffleList(listCardOrder);
	}

	public ObjectCard GetObjectCard(int _nIdx)
	{
		return listCards[_nIdx];
	}

	private ObjectCard GetLastCardObject()
	{
		// Returns the last entry in listCards, the card ShowRandomCard reveals.
		return listCards[listCards.Count - 1];
	}

	public int GetCardCount()
	{
		return listCards.Count;
	}

	public void RemoveCardList(ObjectCard _obj)
	{
		listCards.Remove(_obj);
	}

	public void SetCard(int _nIdx, string _szState, bool _bIsFront)
	{
		for (int i = 0; i < listCardOrder.Count; i++)
		{
			// Contains alone is too loose: "1_1" is also found in "1_100" and "11_100", so the
			// first two underscore parts must match too; a state with no match is passed on
			// unchanged.
			if (listCardOrder[i].Contains(_szState))
			{
				string[] orderParts = listCardOrder[i].Split('_');
				string[] stateParts = _szState.Split('_');
				if (orderParts[0] == stateParts[0] && orderParts[1] == stateParts[1])
				{
					_szState = listCardOrder[i];
					listCardOrder.RemoveAt(i);
					break;
				}
			}
		}
		listCards[_nIdx].Set(_szState, _bIsFront);
	}

	public void ShowRandomCard()
	{
		// Shows a random still-unassigned state on the top card, raises it one sort layer and
		// turns off MouseObjectCard on every card; the pool needs at least one state left.
		Sprite cardSprite = CardSpriteManager.Instance.GetCardSprite(listCardOrder[Random.Range(0, listCardOrder.Count)]);
		ObjectCard lastCardObject = GetLastCardObject();
		lastCardObject.GetComponent<Image>().sprite = cardSprite;
		lastCardObject.GetComponent<Canvas>().sortingOrder++;
		foreach (ObjectCard listCard in listCards)
		{
			listCard.GetComponent<MouseObjectCard>().enabled = false;
		}
	}
}
