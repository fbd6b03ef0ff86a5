using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On hover, brings a card's Canvas up to the upper sorting layer, and on exit puts it back on the
/// lower one. Moving cards are ignored, and hover also skips cards whose GetCardState() returns an
/// empty string.
/// </summary>
public class MouseObjectCard : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler{
	public void OnPointerEnter (PointerEventData eventData) {
		if (GetComponent<ObjectCard> ().IsMove ()) {
			return;
        }

		if (GetComponent<ObjectCard>().GetCardState() == "") {
			return;
		}

		GetComponent<Canvas> ().sortingOrder = GlobalStaticData.UP_CARD_LAYER_NUM;
	}
	public void OnPointerExit (PointerEventData eventData) {
		if (GetComponent<ObjectCard> ().IsMove ()) {
			return;
		}

		GetComponent<Canvas> ().sortingOrder = GlobalStaticData.DOWN_CARD_LAYER_NUM;
	}
}
