/*
 * Three-card choice popup with five callbacks: yes, no and one for each card. Set fills the card
 * views and SetAction stores the callbacks. Each button runs its own callback if one is set,
 * clears it so it cannot run twice, then destroys the popup. The left and right arrow keys act as
 * the yes and no buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupShakeSelect : MonoBehaviour
{
    [SerializeField] ObjectCard Card1;
    [SerializeField] ObjectCard Card2;
    [SerializeField] ObjectCard Card3;


    System.Action actionYes = null;
    System.Action actionNo = null;

    System.Action actionCard1 = null;
    System.Action actionCard2 = null;
    System.Action actionCard3 = null;

    public void Set(string _cardState1, string _cardState2, string _cardState3)
    {
        Card1.Set(_cardState1, true);
        Card2.Set(_cardState2, true);
        Card3.Set(_cardState3, true);
    }

    private void Update()
    {
        // When both arrow keys go down in the same frame, the else-if lets the left arrow win, so
        // only the yes path runs.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            ButtonYes();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            ButtonNo();
        }
    }

    /// <summary>
    /// Any callback may be null; its button then just closes the popup without doing anything else.
    /// </summary>
    public void SetAction(System.Action _actionYes, System.Action _actionNo, System.Action _Card1, System.Action _Card2, System.Action _Card3)
    {
        actionYes = _actionYes;
        actionNo = _actionNo;

        actionCard1 = _Card1;
        actionCard2 = _Card2;
        actionCard3 = _Card3;

    }

    public void ButtonYes()
    {
        if (actionYes != null)
        {
            actionYes();
            actionYes = null;
        }
        Destroy(gameObject);
    }

    public void ButtonNo()
    {
        if (actionNo != null)
        {
            actionNo();
            actionNo = null;
        }
        Destroy(gameObject);
    }

    public void ButtonCard1()
    {
        if (actionCard1 != null)
        {
            actionCard1();
            actionCard1 = null;
        }
        Destroy(gameObject);
    }

    public void ButtonCard2()
    {
        if (actionCard2 != null)
        {
            actionCard2();
            actionCard2 = null;
        }
        Destroy(gameObject);
    }

    public void ButtonCard3()
    {
        if (actionCard3 != null)
        {
            actionCard3();
            actionCard3 = null;
        }
        Destroy(gameObject);
    }
}
