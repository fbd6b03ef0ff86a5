/*
 * Shows the user's star level, key gauge and key-claim state, and picks a hover popup, all rebuilt
 * every frame from UserManager.Instance. Update writes every image, button and popup on each call,
 * so nothing persists between frames except the hover flag. The pointer handlers only set that
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjectKey : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

	[SerializeField]
	private GameObject objButtonGet;
	[SerializeField]
	private Image imgKey1;
	[SerializeField]
	private Image imgKey2;
	[SerializeField]
	private Image imgKey3;
	[SerializeField]
	private Image imgKey4;

	[SerializeField]
	private SpriteAnimationLoop imgFrame;

	[SerializeField]
	private GameObject objPopup1;
	[SerializeField]
	private GameObject objPopup2;
	[SerializeField]
	private GameObject objPopup3;
	[SerializeField]
	private GameObject objPopup4;

	[SerializeField]
	private Image imgStar1_1;
	[SerializeField]
	private Image imgStar2_1;
	[SerializeField]
	private Image imgStar2_2;
	[SerializeField]
	private Sprite[] sprStarCount;


	[SerializeField]
	private Text textPercent;


	private readonly string text = "하루베팅 달성시 잭팟 신청";

	private bool bMouseOver;

	private void Update()
	{
		// Capping at 99 keeps the level to at most two digits, each shown with one sprite from
		// sprStarCount, so that array needs ten entries indexed by digit. Example: level 37 gives
		// sprites 3 and 7.
		int _star_level = Mathf.Min(UserManager.Instance.n_star_level,99);
		if (_star_level < 10)
		{

			imgStar1_1.gameObject.SetActive(true);
			imgStar2_1.gameObject.SetActive(false);
			imgStar2_2.gameObject.SetActive(false);

			imgStar1_1.sprite = sprStarCount[_star_level];
		}
		else
		{
			imgStar1_1.gameObject.SetActive(false);
			imgStar2_1.gameObject.SetActive(true);
			imgStar2_2.gameObject.SetActive(true);

			imgStar2_1.sprite = sprStarCount[_star_level / 10];
			imgStar2_2.sprite = sprStarCount[_star_level % 10];
		}

		// The get button and frame appear only when b_is_take_key is 1 and the gauge has reached
		// 100. In every other case both are hidden.
		if (UserManager.Instance.b_is_take_key == 1)
		{
			if (UserManager.Instance.f_key_gauge >= 100)
			{
				imgFrame.Show();

				objButtonGet.SetActive(true);
			}
			else
			{
				imgFrame.Hide();

				objButtonGet.SetActive(false);
			}
		}
		else
		{
			imgFrame.Hide();
			objButtonGet.SetActive(false);
		}


		// The gauge is split into four 25-point quarters, each filling one key image in turn.
		// Example: a gauge of 60 gives keys 1 and 2 full, key 3 at (240 - 200) / 100 = 0.4 and key
		// 4 empty.
		if (UserManager.Instance.f_key_gauge >= 100)
		{
			imgKey1.fillAmount = 1;
			imgKey2.fillAmount = 1;
			imgKey3.fillAmount = 1;
			imgKey4.fillAmount = 1;
		}
		else if (UserManager.Instance.f_key_gauge > 75)
		{
			imgKey1.fillAmount = 1;
			imgKey2.fillAmount = 1;
			imgKey3.fillAmount = 1;
			imgKey4.fillAmount = (UserManager.Instance.f_key_gauge * 4 - 300) / 100;
		}
		else if (UserManager.Instance.f_key_gauge > 50)
		{
			imgKey1.fillAmount = 1;
			imgKey2.fillAmount = 1;
			imgKey3.fillAmount = (UserManager.Instance.f_key_gauge * 4 - 200) / 100;
			imgKey4.fillAmount = 0;
		}
		else if (UserManager.Instance.f_key_gauge > 25)
		{
			imgKey1.fillAmount = 1;
			imgKey2.fillAmount = (UserManager.Instance.f_key_gauge * 4 - 100) / 100;
			imgKey3.fillAmount = 0;
			imgKey4.fillAmount = 0;
		}
		else
		{
			imgKey1.fillAmount = (UserManager.Instance.f_key_gauge * 4) / 100;
			imgKey2.fillAmount = 0;
			imgKey3.fillAmount = 0;
			imgKey4.fillAmount = 0;
		}

		// All popups are switched off first, so at most one of them is re-enabled below in any
		// frame.
		objPopup1.gameObject.SetActive(false);
		objPopup2.gameObject.SetActive(false);
		objPopup3.gameObject.SetActive(false);
		objPopup4.gameObject.SetActive(false);
		if (bMouseOver == true)
		{
			// This test uses the unclamped level. Below 5, popup 4 shows. Otherwise the key state
			// picks popup 1 (claimable), 3 (still filling) or 2 (not takeable).
			if (UserManager.Instance.n_star_level >= 5)
			{
				if (UserManager.Instance.b_is_take_key == 1)
				{
					if (UserManager.Instance.f_key_gauge >= 100)
					{
						objPopup1.gameObject.SetActive(true);
					}
					else
					{
						objPopup3.gameObject.SetActive(true);
						// The gauge is shown with two decimals after the fixed label. Example:
						// 62.5 shows as "(62.50%)".
						textPercent.text = string.Format("{0}({1:f2}%)", text, UserManager.Instance.f_key_gauge);
					}
				}
				else
				{
					objPopup2.gameObject.SetActive(true);
				}
			}
			else
			{
				objPopup4.gameObject.SetActive(true);
			}
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		bMouseOver = true;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		bMouseOver = false;
	}
}
