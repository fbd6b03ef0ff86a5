/*
 * Base popup that runs an optional close callback once, when the popup is destroyed. ButtonClose
 * destroys the object, which leads to OnDestroy; SetActionClose replaces any earlier callback.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
    protected System.Action actionClose = null;

    protected virtual void Awake()
    {
    }

    protected virtual void OnDestroy()
    {
        if(actionClose != null)
        {
            actionClose();
            // Cleared after the call so that it cannot fire again.
            actionClose = null;
        }

        Destroy(gameObject);
    }

    virtual public void ButtonClose()
    {
        Debug.Log("Popup - ButtonClose");

        Destroy(gameObject);
    }

    public void SetActionClose(System.Action _action)
    {
        if(actionClose != null)
        {
            actionClose = null;
        }

        actionClose = _action;
    }

}
