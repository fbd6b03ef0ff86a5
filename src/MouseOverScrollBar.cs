using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Swaps the Image sprite between basic, over and click versions. Pointer events set the hover flag
/// and sprite at once. SetMouseClick and SetMouseOver let other code set the flags, which Update
/// then applies.
/// </summary>
public class MouseOverScrollBar : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	[SerializeField]
	private Sprite sprBasic;
	[SerializeField]
	private Sprite sprClick;
	[SerializeField]
	private Sprite sprOver;

	Image img;
	bool bMouseOver;
	bool bMouseClick;

	void Awake () {
		img = GetComponent<Image> ();
	}

	/// <summary>
	/// Update overrides the sprite that events set, every frame. A state without its sprite leaves
	/// the sprite unchanged.
	/// </summary>
	void Update () {
		// Click wins over hover. With no click sprite, nothing changes; it does not fall back to
		// the over sprite.
		if (bMouseClick) {
			if (sprClick != null) {
				img.sprite = sprClick;
				return;
			} 
		} else {
			if (bMouseOver) {
				if (sprOver != null)
					img.sprite = sprOver;
				return;
			} 
			if (sprBasic != null)
				img.sprite = sprBasic;
		}
	}
	public void SetMouseClick(bool _b) {
		bMouseClick = _b;
	}
	public void SetMouseOver(bool _b) {
		bMouseOver = _b;
	}
	

	public void OnPointerEnter (PointerEventData eventData) {
		bMouseOver = true;

		if (bMouseClick) {
			if (sprClick != null) {
				img.sprite = sprClick;
				return;
			}
		} else {
			if (sprOver != null) {
				img.sprite = sprOver;
			}
		}
	}
	public void OnPointerExit (PointerEventData eventData) {
		bMouseOver = false;
		// Exit shows the basic sprite even while clicked, but Update puts the click sprite back on
		// the next frame.
		if (sprBasic != null) {
			img.sprite = sprBasic;
        }
	}
}
