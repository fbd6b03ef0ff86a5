/*
 * Shows one popup with the user's star level and a fixed label while the pointer is over the
 * object. Update hides it and rebuilds it every frame, and the pointer handlers only set the flag
 * it reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjectKey2 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField]
	private GameObject objPopup1;
	[SerializeField]
	private Text text1;
	[SerializeField]
	private Text text2;

	private bool bMouseOver;

	private void Update()
	{		
		objPopup1.gameObject.SetActive(false);
		if (bMouseOver == true)
		{
			text1.text = string.Format("게이지 이벤트 : {0}단계", UserManager.Instance.n_star_level);
			text2.text = "게이지 베팅액 달성시 잭팟";
			objPopup1.gameObject.SetActive(true);		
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
