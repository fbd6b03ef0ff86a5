using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows objPopup while the pointer is over this object; Awake hides it at start. Update applies
/// the flag every frame. OnpointEnter sets the flag directly, and only a pointer exit clears it.
/// </summary>
public class MouseOverPopup : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler{
	[SerializeField]
	GameObject objPopup;

	private bool bMouseOver;

	void Awake() {
		objPopup.SetActive (false);
	}

	void Update () {
		if (bMouseOver) {
			objPopup.SetActive (true);
			return;
		} 
		objPopup.SetActive (false);
	}

	public void OnPointerEnter(PointerEventData eventData) {
        bMouseOver = true;
	}
	public void OnPointerExit(PointerEventData eventData) {
		bMouseOver = false;
	}
    public void OnpointEnter()
    {
        bMouseOver = true;
	}
}
