/*
 * Destroys the assigned popup's GameObject when OnClick is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button : MonoBehaviour
{
    // 창 삭제
    public GameObject popup;

    public void OnClick()
    {
        Destroy(this.popup.gameObject);
    }
}
