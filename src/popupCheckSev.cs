/*
 * Notice popup that destroys itself when its button is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class popupCheckSev : MonoBehaviour
{

    public void ButtonClick()
    {
        Destroy(gameObject);
    }
}
