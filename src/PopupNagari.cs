/*
 * Popup that picks a panel sprite from a count. It closes through ButtonOK, either pressed or
 * called automatically ten seconds after Start; either way the callback runs and the popup is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupNagari : MonoBehaviour
{
    [SerializeField] Image imgPanel;
    [SerializeField] Sprite sprMulti2;
    [SerializeField] Sprite sprMulti4;
    [SerializeField] Sprite sprMulti8;

    System.Action actionOK;

    void Start()
    {
        StartCoroutine(routine());
    }

    public void Set(int _nCount)
    {
        // A count of 1 or less keeps sprMulti2, 2 gives sprMulti4, and 3 or more gives sprMulti8.
        imgPanel.sprite = sprMulti2;

        if (_nCount == 1)
        {
            imgPanel.sprite = sprMulti2;
        }
        else if (_nCount == 2)
        {
            imgPanel.sprite = sprMulti4;
        }
        else if(_nCount >= 3)
        {
            imgPanel.sprite = sprMulti8;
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

        Destroy(gameObject);
    }

    IEnumerator routine()
    {
        yield return new WaitForSeconds(10.0f);

        ButtonOK();
    }
}
