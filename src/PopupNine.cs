/*
 * Yes/no popup in which the buttons or the left and right arrow keys run the matching callback, if
 * set, and then destroy the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupNine : MonoBehaviour
{
    System.Action actionYes;
    System.Action actionNo;

    private void Update()
    {
        // Left arrow means yes and right arrow means no; both keys are checked every frame.
        if(Input.GetKeyDown(KeyCode.LeftArrow))
        {
            ButtonYes();
        }
        else if(Input.GetKeyDown(KeyCode.RightArrow))
        {
            ButtonNo();
        }
    }

    public void SetAction(System.Action _actionYes, System.Action _actionNo)
    {
        actionYes = _actionYes;
        actionNo = _actionNo;
    }

    public void ButtonYes()
    {
        if (actionYes != null)
            actionYes();

        if (gameObject != null)
            Destroy(gameObject);
    }
    public void ButtonNo()
    {
        if(actionNo != null)
            actionNo();
        if (gameObject != null)
            Destroy(gameObject);
    }

}
