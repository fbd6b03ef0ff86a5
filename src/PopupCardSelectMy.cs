using UnityEngine;

/// <summary>
/// Lets the local player pick one of two cards by mouse button or left/right arrow keys.
/// </summary>
public class PopupCardSelectMy : MonoBehaviour
{
    [SerializeField] ObjectCard objCard1;
    [SerializeField] ObjectCard objCard2;

    /// <summary>
    /// bSelectable makes the choice one-shot, so only the first press sends a request. bBetCard
    /// picks which request type is sent.
    /// </summary>
    bool bSelectable = true;
    bool bBetCard = false;

    public void Set(string szCard1, string szCard2, bool _bBetCard)
    {
        objCard1.Set(szCard1, true);
        objCard2.Set(szCard2, true);

        bBetCard = _bBetCard;
    }


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            ButtonCard1();
        else if (Input.GetKeyDown(KeyCode.RightArrow))
            ButtonCard2();
    }

    public void ButtonCard1()
    {
        if (bSelectable == false)
            return;

        bSelectable = false;
        
        // A bet card select is sent when set with _bBetCard true, and a floor card select otherwise.
        if (bBetCard)
        {
            SocketManager.Instance.RequestBetCardSelect(objCard1.GetCardState());
        }
        else
        {
            SocketManager.Instance.RequestFloorCardSelect(objCard1.GetCardState());
        }
    }
    
    public void ButtonCard2()
    {
        if (bSelectable == false)
            return;

        bSelectable = false;

        if (bBetCard)
        {
            SocketManager.Instance.RequestBetCardSelect(objCard2.GetCardState());
        }
        else
        {
            SocketManager.Instance.RequestFloorCardSelect(objCard2.GetCardState());
        }
    }
}
