/*
 * Result popup that plays a sound on Start and shows a name, the money prefixed with "+", and the
 * four cards of one month. ButtonOK runs its callback once and destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupChongTongWin : MonoBehaviour
{
    [SerializeField] List<Image> listImageCard;

    int nMonth;

    System.Action actionOK;

    [SerializeField]
    private Text textName = null;
    [SerializeField]
    private Text textMoney = null;

    void Start()
    {
        SoundManager.Instance.PlaySE(SoundManager.SE.chongtong);
    }

    public void Set(string _name, string _money, int _n)
    {
        textName.text = _name;
        textMoney.text = "+" + _money;

        nMonth = _n;

        for (int i = 0; i < 4; ++i)
        {
            listImageCard[i].gameObject.SetActive(true);
            // The index is (month - 1) * 4 + i, so month 1 gives 0 to 3.
            listImageCard[i].sprite = CardSpriteManager.Instance.GetCardSprite((nMonth - 1) * 4 + i);

        }
    }
    
    public void SetAction(System.Action _actionOK)
    {
        actionOK = _actionOK;

    }

    public void ButtonOK()
    {
        if (actionOK != null)
            actionOK();

        actionOK = null;

        Destroy(gameObject);
    }
}
