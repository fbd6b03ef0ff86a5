/*
 * Raises the ObjectFirstSelect on this object's first child when the pointer enters and lowers it
 * on exit. This happens only while nothing is all-selected or moving, the child is not selected,
 * and its current action has ended.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MouseFirstTurn : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	ObjectFirstSelect objChild;
	void Awake () {
		objChild = this.transform.GetChild (0).GetComponent<ObjectFirstSelect>();
	}

	public void OnPointerEnter (PointerEventData eventData) {
		if (objChild.IsMySelectAll() || objChild.IsMoveAll ()) {
			return;
		}

		if (objChild.IsSelect()) {
			return;
        } 

		if (!objChild.IsActionEnd ()) {
			return;
		}
		objChild.PositionUp(true);
	}

	public void OnPointerExit (PointerEventData eventData) {
		if (objChild.IsMySelectAll() || objChild.IsMoveAll ()) {
			return;
		}
		if (objChild.IsSelect()) {
			return;
        }
        if (!objChild.IsActionEnd ()) {
			return;
		}
		objChild.PositionDown(true);
	}
}
