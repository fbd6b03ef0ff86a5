/*
 * Message popup with text and an optional close callback. ButtonClose runs the callback and
 * destroys the popup. SetAutoCloseTime calls ButtonClose after a delay given in seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PopupMessage : MonoBehaviour
{
    [SerializeField]
    private Text textMessage;

    private System.Action actionClose = null;
    
    
    public void SetText(string text)
    {
        textMessage.text = text;
    }
    public void SetAction(System.Action _action)
    {
        actionClose = _action;
    }

    public void ButtonClose()
    {
        if (actionClose != null)
            actionClose();

        Destroy(gameObject);
    }

    public void SetAutoCloseTime(float _fTime)
    {
        StartCoroutine(AutoCloseCoroutine(_fTime));
    }

    IEnumerator AutoCloseCoroutine(float _fTime)
    {
        // If the popup is closed by hand first, destroying it stops this coroutine, so the
        // callback does not run twice.
        yield return new WaitForSeconds(_fTime);

        ButtonClose();
    }
}
