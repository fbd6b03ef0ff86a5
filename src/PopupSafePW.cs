/*
 * Safe password prompt that focuses its field on start, sends the typed text as a connect request
 * on Enter or the yes button, and closes on no.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupSafePW : MonoBehaviour 
{
    [SerializeField] private InputField inputPW;

    private void Start()
    {
        inputPW.ActivateInputField();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            ButtonYes();
        }
    }

    /// <summary>
    /// The prompt stays open after sending, so each further Enter press sends another request.
    /// </summary>
    public void ButtonYes()
    {
        SocketManager.Instance.RequestConnectCoffer(inputPW.text);
    }

    public void ButtonNo()
    {
        Destroy(gameObject);
    }
}
