using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Lifts the card in this slot to y = 3 while hovered. The check repeats every frame, so the lift
/// appears as soon as it is the player's turn and, unless IsShake is set, the state is
/// SelectingCard. Exit returns any non-moving card to the origin whatever the turn.
/// </summary>
public class MouseMyCard : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler{
	bool bMouseOver;
	[SerializeField]
	private bool IsShake;

	void Awake () {
	}

	void Update() {
		if (bMouseOver) {
			if (!GameManager.Instance.ObjGame.bMyTurn) {
				return;
			}
			if(!IsShake && GameManager.Instance.ObjGame.eGameState != Game.GameState.SelectingCard) {
				return;
			}

			if (this.transform.childCount > 0) {
				ObjectCard obj = this.transform.GetChild (0).GetComponent<ObjectCard> ();
				if (obj != null) {
					if (!obj.IsMove ()) {
						obj.transform.localPosition = new Vector3 (0, 3, 0);
					}
				}
			}
		}
	}
	public void OnPointerEnter (PointerEventData eventData) {
		bMouseOver = true;
	}
	public void OnPointerExit (PointerEventData eventData) {
		bMouseOver = false;

		if (this.transform.childCount > 0) {
			ObjectCard obj = this.transform.GetChild (0).GetComponent<ObjectCard> ();
			if (obj != null) {
				if (!obj.IsMove ()) {
					obj.transform.localPosition = new Vector3 (0, 0, 0);
				}
			}
        }
	}
}
