/*
 * Manages fixed hand slots, where each slot GameObject holds at most one card as its first child
 * and childCount 0 means empty. Cards are counted, searched and reordered by reparenting them
 * between slots. ShowArrow drives ObjectMyArrowList by slot index, so both lists must line up
 * index for index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectHandCardList : MonoBehaviour {

	[SerializeField] private ObjectMyArrowList                      listArrow;
	[SerializeField] private List<GameObject>                       listHandCard;

	/// <summary>
	/// Destroy takes effect at the end of the frame, so GetIndexBlank and GetCount called in the
	/// same frame still see the old cards.
	/// </summary>
	public void Init() {
		foreach( GameObject loop in listHandCard ) {
			foreach( Transform child in loop.transform ) {
				Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Returns the first empty slot in list order, or -1 when every slot is filled.
	/// </summary>
	public int GetIndexBlank() {
		for( int i = 0; i < listHandCard.Count; i++ ) {
			if( listHandCard[i].transform.childCount == 0 ) {
				return i;
			}
		}
		return -1;
	}

	public GameObject GetField(int _nIdx) {
		return listHandCard[_nIdx];
	}

	public int GetCount() {
		int count = 0;
		for( int i = 0; i < listHandCard.Count; i++ ) {
			if( listHandCard[i].transform.childCount > 0 ) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Returns the first card in slot order whose state string matches exactly, or null.
	/// </summary>
	public ObjectCard FindHandCard(string _cardState) {
		for( int i = 0; i < listHandCard.Count; i++ ) {
			if( listHandCard[i].transform.childCount > 0 ) {
				ObjectCard temp = listHandCard[i].transform.GetChild(0).GetComponent<ObjectCard>();
				if( temp.GetCardState() == _cardState ) {
					return temp;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Packs the cards into slots 0..n-1 by order value, closing gaps. Example: cards in slots 1
	/// and 3 with orders 5 and 2 end up in slot 0 (order 2) and slot 1 (order 5).
	/// </summary>
	public void SortCardPosition(bool showMotion = true) {
		List<ObjectCard> list = new List<ObjectCard>();
		for( int i = 0; i < listHandCard.Count; i++ ) {
			if( listHandCard[i].transform.childCount > 0 ) {
				list.Add(listHandCard[i].transform.GetChild(0).GetComponent<ObjectCard>());
			}
		}
		// List.Sort is not stable, so cards with equal order may swap slots.
		list.Sort((A, B) => {
			int _a = GlobalStaticData.GetCardOrder(A.GetCardState());
			int _b = GlobalStaticData.GetCardOrder(B.GetCardState());
			if( _a == _b ) {
				return 0;
			} else if( _a < _b ) {
				return -1;
			} else {
				return 1;
			}
		});

		// 정렬된 순서대로 이동.
		for( int i = 0; i < list.Count; i++ ) {
			list[i].SetParent(listHandCard[i].transform);
			// MovePosition animates the card from its old spot to the new slot origin, while the
			// other branch snaps it there.
			if( showMotion == true ) {
				list[i].MovePosition(Vector3.zero, GlobalStaticData.fHandSwapMoveSpeed);
			} else {
				list[i].transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Swaps the last occupied card with the last card matching _cardState. List indices equal slot
	/// indices only when the cards are packed from slot 0, as SortCardPosition leaves them. An
	/// empty hand makes list.Count - 1 equal -1 and throws.
	/// </summary>
	public void EnemyCardSwitchPosition(string _cardState) {
		List<ObjectCard> list = new List<ObjectCard>();
		int nEndIdx;

		// 플레이어 필드에서 같은 카드의 인덱스 찾기.
		for( int i = 0; i < listHandCard.Count; i++ ) {
			if( listHandCard[i].transform.childCount > 0 ) {
				list.Add(listHandCard[i].transform.GetChild(0).GetComponent<ObjectCard>());
			}
		}
		// Defaults to 0, so with no match the last card swaps with the first.
		nEndIdx = 0;
		for( int i2 = list.Count - 1; i2 >= 0; i2-- ) {
			if( list[i2].GetCardState() == _cardState ) {
				nEndIdx = i2;
				break;
			}
		}

		// When the match is already the last card, both moves reparent that same card into its own
		// slot.
		list[list.Count - 1].SetParent(listHandCard[nEndIdx].transform);
		list[list.Count - 1].transform.localPosition = Vector3.zero;
		list[nEndIdx].SetParent(listHandCard[list.Count - 1].transform);
		list[nEndIdx].transform.localPosition = Vector3.zero;
	}

	public void ShowHandCard() {
		foreach( GameObject loop in listHandCard ) {
			if( loop.transform.childCount > 0 ) {
				loop.transform.GetChild(0).GetComponent<ObjectCard>().SetOpen(true);
			}
		}
	}

	/// <summary>
	/// For each occupied slot, clears its markers first. A card of month 13 gets a blue arrow. If
	/// either player's captured pile holds the month, the card gets a gray arrow plus cover when
	/// the field has it, or a full cover when exactly two hand cards share it. Otherwise it gets a
	/// blue arrow only when the field has the month.
	/// </summary>
	public void ShowArrow() {
		for( int i = 0; i < listHandCard.Count; i++ ) {
			if( listHandCard[i].transform.childCount > 0 ) {
				listArrow.HideArrow(i);
				listArrow.HideCover(i);
				listArrow.HideFullCover(i);

				int nCheckMonth = listHandCard[i].transform.GetChild(0).GetComponent<ObjectCard>().GetCardMonth();
				if( nCheckMonth == 13 ) {
					listArrow.ShowArrow(i, 0);
				} else {
					bool bFieldHasMonth = GameManager.Instance.ObjGame.objFieldList.FindCardMonth(nCheckMonth);
					if( GameManager.Instance.ObjGame.myData.objPoint.FindCardMonth(nCheckMonth) ||
						GameManager.Instance.ObjGame.enemyData.objPoint.FindCardMonth(nCheckMonth) ) {
						if( bFieldHasMonth == true ) {
							listArrow.ShowArrow(i, 1);
							listArrow.ShowCover(i);
						} else {
							int nSameMonthCount = 0;
							// The count includes the card itself, so 2 means exactly one other
							// hand card shares its month.
							for( int i2 = 0; i2 < listHandCard.Count; i2++ ) {
								if( listHandCard[i2].transform.childCount > 0 ) {
									int nCheckMonthHand = listHandCard[i2].transform.GetChild(0).GetComponent<ObjectCard>().GetCardMonth();
									if( nCheckMonth == nCheckMonthHand ) {
										nSameMonthCount++;
									}
								}
							}
							if( nSameMonthCount == 2 ) {
								listArrow.ShowFullCover(i);
							}
						}
					} else if( bFieldHasMonth == true ) {
						listArrow.ShowArrow(i, 0);
					}
				}
			}
		}
	}

	public void HideArrowList() {
		listArrow.HideArrowAll();
		listArrow.HideCoverAll();
		listArrow.HideFullCoverAll();
	}
}
