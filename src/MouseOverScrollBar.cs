using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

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
	/// Update overrides the sprite that events set, every frame. While clicked with no sprClick,
	/// the sprite is left unchanged.
	/// </summary>
	void Update () {
		if (bMouseClick) {
			if (sprClick != null) {
				img.sprite = sprClick;
				return;
			} 
		} else {
			if (bMouseOver) {
				img.sprite = sprOver;
				return;
			} 
			img.sprite = sprBasic;
		}
	}
	/// <summary>
	/// This class has no pointer-down handler, so the click state comes only from here.
	/// </summary>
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
		if (sprBasic != null) {
			img.sprite = sprBasic;
        }
	}
}
