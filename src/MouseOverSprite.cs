using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Gives a button Image basic, over and click sprites from pointer events. It plays SoundManager's
/// over and click sounds unless IsNoSound is set. In the pointer handlers, a null sprite slot
/// leaves the current sprite alone and also skips that slot's sound.
/// </summary>
public class MouseOverSprite : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler {
	[SerializeField]
	private Sprite sprBasic;
	[SerializeField]
	private Sprite sprClick;
	[SerializeField]
	private Sprite sprOver;
	[SerializeField]
	private bool IsNoSound;

	Image img;
	bool bMouseOver;
	bool bMouseClick;

	void Awake () {
		img = GetComponent<Image> ();
	}
    /// <summary>
    /// OnEnable resets only the sprite, so a click or hover flag set before the object was disabled
    /// carries over. Init clears both flags.
    /// </summary>
    public void OnEnable()
    {
        img.sprite = sprBasic;
    }
    public void Init()
    {
        bMouseClick = false;
        bMouseOver = false;
        img.sprite = sprBasic;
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
				if (IsNoSound) {
					return;
				}
				SoundManager.Instance.PlaySE (SoundManager.SE.button_over);
			}
		}
	}
	public void OnPointerExit (PointerEventData eventData) {
		bMouseOver = false;
		if (sprBasic != null) {
			img.sprite = sprBasic;
		}
	}
	public void OnPointerDown (PointerEventData eventData) {
		bMouseClick = true;
		if (sprClick != null) {
			img.sprite = sprClick;
			if (IsNoSound) {
				return;
			}
			SoundManager.Instance.PlaySE (SoundManager.SE.button_click);
		}
	}
	/// <summary>
	/// On release the sprite follows whether the pointer is still over the object: the over sprite
	/// if so, the basic one otherwise.
	/// </summary>
	public void OnPointerUp (PointerEventData eventData) {
		bMouseClick = false;
		if (bMouseOver) {
			if (sprOver != null) {
				img.sprite = sprOver;
			}
		} else if (sprBasic != null) {
			img.sprite = sprBasic;
		}
	}
}
