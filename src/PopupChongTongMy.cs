/*
 * Shows the four cards of one month and holds Go and Stop callbacks. Each callback runs at most
 * once, because it is cleared after its button is pressed; the popup does not destroy itself.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupChongTongMy : MonoBehaviour
{
    [SerializeField] List<Image> listImageCard;

    int nMonth;

    System.Action actionGo;
    System.Action actionStop;

    public void Set(int _n)
    {
        nMonth = _n;

        for (int i = 0; i < 4; ++i)
        {
            listImageCard[i].gameObject.SetActive(true);
            // The sprite index is (month - 1) * 4 + i, so month 3 gives 8 to 11; listImageCard
            // needs at least four images.
            listImageCard[i].sprite = CardSpriteManager.Instance.GetCardSprite((nMonth - 1) * 4 + i);

        }

    }
    
    public void SetAction(System.Action _actionGo, System.Action _actionStop)
    {
        actionGo = _actionGo;
        actionStop = _actionStop;
    }

    public void ButtonGo()
    {
        if(actionGo != null)
        {
            actionGo();
        }
        
        actionGo = null;
    }
    public void ButtonStop()
    {
        if (actionStop != null)
        {
            actionStop();
        }

        actionStop = null;
    }

}
