using UnityEngine;

/// <summary>
/// Lets the local player pick one of two cards by mouse button or left/right arrow keys.
/// </summary>
public class PopupCardSelectMy : MonoBehaviour
{
    [SerializeField] ObjectCard objCard1;
    [SerializeField] ObjectCard objCard2;

    /// <summary>
    /// IsFirst makes the choice one-shot, so only the first press sends a request. bFirst picks
    /// which request type is sent.
    /// </summary>
    bool IsFirst = true;
    bool bFirst = false;

    public void Set(string szCard1, string szCard2, bool _bFirst)
    {
        objCard1.Set(szCard1, true);
        objCard2.Set(szCard2, true);

        bFirst = _bFirst;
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
        if (IsFirst == false)
            return;

        IsFirst = false;
        
        // A bet card select is sent when set with _bFirst true, and a floor card select otherwise.
        if (bFirst)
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
        if (IsFirst == false)
            return;

        IsFirst = false;

        if (bFirst)
        {
            SocketManager.Instance.RequestBetCardSelect(objCard2.GetCardState());
        }
        else
        {
            SocketManager.Instance.RequestFloorCardSelect(objCard2.GetCardState());
        }
    }
}
