/*
 * Renders the bell jackpot button every frame from UserManager state, with pointer events setting
 * the hover and press flags. The background sprite reflects the bell count and press state. The
 * frame animation runs only while bells remain, and the gauge fill follows f_bell_gauge. On hover,
 * a tooltip picks one of three popups by star level and bell count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjectBell : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private Sprite sprBellOff;
    [SerializeField]
    private Sprite sprBellOn;
    [SerializeField]
    private Sprite sprBellMouseOver;
    [SerializeField]
    private Sprite sprBellMouseClick;
    [SerializeField]
    private Image imgBellBg;
    [SerializeField]
    private SpriteAnimationLoop imgFrame;
    [SerializeField]
    private Text textCount;
    [SerializeField]
    private Image imgGage;

    [SerializeField]
    private GameObject objPopup1;
    [SerializeField]
    private GameObject objPopup2;
    [SerializeField]
    private GameObject objPopup3;
    [SerializeField]
    private Text textPercent1;
    [SerializeField]
    private Text textPercent2;

    private readonly string text1 = "베팅 달성시 잭팟 신청";
    private readonly string text2 = "종 잭팟 신청 가능";

    private bool bMouseOver;
    private bool bMouseClick;

    // Update is called once per frame
    void Update()
    {
        if (GlobalStaticData.roomtype == 1)
        {
            // The count text is refreshed only for room type 1, and otherwise it keeps its
            // previous value.
            textCount.text = string.Format("{0}", UserManager.Instance.n_bell_count);
        }
        if (UserManager.Instance.n_bell_count > 0)
        {
            if (bMouseClick)
            {
                imgBellBg.sprite = sprBellMouseClick;
            }
            else if (bMouseOver)
            {
                imgBellBg.sprite = sprBellMouseOver;
            }
            else
            {
                imgBellBg.sprite = sprBellOn;
            }
            imgFrame.Show();
        }
        else
        {
            // With no bells, a star level of 10 or more still shows the lit sprite, but the frame
            // animation is hidden.
            imgBellBg.sprite = UserManager.Instance.n_star_level >= 10 ? sprBellOn : sprBellOff;
            imgFrame.Hide();
        }

        // The gauge uses a 0 to 100 scale, so a value of 45 fills 0.45 of the image.
        imgGage.fillAmount = UserManager.Instance.f_bell_gauge / 100f;

        // hide all
        objPopup1.gameObject.SetActive(false);
        // All popups are reset every frame, so at most one is shown by the branch below.
        objPopup2.gameObject.SetActive(false);
        objPopup3.gameObject.SetActive(false);

        // show
        float fPercent = Mathf.Clamp(UserManager.Instance.f_bell_gauge, 0, 100f);
        if (bMouseOver)
        {
            // Below star level 10, the third popup shows with no percent. At level 10 or more, the
            // text depends on whether bells remain, and a gauge of 37.5 shows as 37.50.
            if (UserManager.Instance.n_star_level >= 10)
            {
                if (UserManager.Instance.n_bell_count > 0)
                {
                    textPercent2.text = string.Format("{0}({1:f2}%)", text2, fPercent);
                    objPopup2.gameObject.SetActive(true);
                }
                else
                {
                    textPercent1.text = string.Format("{0}({1:f2}%)", text1, fPercent);
                    objPopup1.gameObject.SetActive(true);
                }
            }
            else
            {
                objPopup3.gameObject.SetActive(true);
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

    public void OnPointerDown(PointerEventData eventData)
    {
        bMouseClick = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        bMouseClick = false;
    }
}
