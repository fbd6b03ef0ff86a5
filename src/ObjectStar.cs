/*
 * Draws the star level as digit sprites and fills five star images from the star gauge each frame.
 * The fill is the gauge taken as a percentage of UserManager's exp for the level. While the
 * pointer hovers, a popup shows the level and that percentage. The pointer handlers only set the
 * hover flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjectStar : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField]
	private Image imgStar1;
	[SerializeField]
	private Image imgStar2;
	[SerializeField]
	private Image imgStar3;
	[SerializeField]
	private Image imgStar4;
	[SerializeField]
	private Image imgStar5;

	[SerializeField]
	private SpriteAnimationLoop imgFrame;

	[SerializeField]
	private Image imgStar1_1;
	[SerializeField]
	private Image imgStar2_1;
	[SerializeField]
	private Image imgStar2_2;
	[SerializeField]
	private Sprite[] sprStarCount;

	private string text1 = "게이지 이벤트 : ";
	private string text2 = "게이지 베팅액 달성시 잭팟";

	private bool bMouseOver;

	[SerializeField]
	private GameObject objPopup;

	[SerializeField]
	private Text textPercent1;
	[SerializeField]
	private Text textPercent2;

	private void Update()
	{
		// The level is capped at 99 so it fits two digit sprites. The same capped value picks the
		// exp divisor below.
		int _star_level = UserManager.Instance.n_star_level;
		if (_star_level > 99)
		{
			_star_level = 99;
		}

		if(_star_level < 10)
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

		// The percentage is the gauge over the level's exp, clamped to 0..100. Example: 150 of 500
		// gives 30.
		float fPercent = UserManager.Instance.f_star_gauge / UserManager.Instance.GetStarLevelExp(_star_level) * 100;

		if (fPercent < 0)
			fPercent = 0;

		if (fPercent > 100)
			fPercent = 100;

		// Each star covers a 20-point band. Example: 30% fills star 1 and half of star 2 ((30 -
		// 20) / 20 = 0.5).
		if (fPercent > 80) //4
		{
			imgStar1.fillAmount = 1;
			imgStar2.fillAmount = 1;
			imgStar3.fillAmount = 1;
			imgStar4.fillAmount = 1;
			imgStar5.fillAmount = (fPercent - 80) / 20;
		}
		else if (fPercent > 60) //3
		{
			imgStar1.fillAmount = 1;
			imgStar2.fillAmount = 1;
			imgStar3.fillAmount = 1;
			imgStar4.fillAmount = (fPercent - 60) / 20;
			imgStar5.fillAmount = 0;
		}
		else if (fPercent > 40)
		{
			imgStar1.fillAmount = 1;
			imgStar2.fillAmount = 1;
			imgStar3.fillAmount = (fPercent - 40) / 20;
			imgStar4.fillAmount = 0;
			imgStar5.fillAmount = 0;
		}
		else if (fPercent > 20)
		{
			imgStar1.fillAmount = 1;
			imgStar2.fillAmount = (fPercent - 20) / 20;
			imgStar3.fillAmount = 0;
			imgStar4.fillAmount = 0;
			imgStar5.fillAmount = 0;
		}
		else
		{
			imgStar1.fillAmount = fPercent / 20;
			imgStar2.fillAmount = 0;
			imgStar3.fillAmount = 0;
			imgStar4.fillAmount = 0;
			imgStar5.fillAmount = 0;
		}

		if (bMouseOver == true)
		{
			objPopup.SetActive(true);
			// The popup shows the unclamped level, while the sprites above use the capped one.
			textPercent1.text = text1 + UserManager.Instance.n_star_level.ToString() + "단계";
			// The "00.00" format keeps at least two integer digits. Example: 5.5 shows as "05.50".
			textPercent2.text = text2 + "(" + fPercent.ToString("00.00") + "%)";
		}
		else
		{
			objPopup.SetActive(false);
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
