/*
 * Popup whose only action is to destroy itself when clicked.
 */
using UnityEngine;

public class PopupMoneyExcess : MonoBehaviour 
{
    public void ButtonClick()
    {
        Destroy(gameObject);
    }
}
