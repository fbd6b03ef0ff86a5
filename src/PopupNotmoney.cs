/*
 * Shows a message; clicking marks the game as quitting, sends an exit request and quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupNotMoney : MonoBehaviour 
{
    public Text text;
	public void Set(string _szText)
	{
		text.text = _szText;
	}

	public void OnClick()
    {
		GameManager.Instance.m_isQuitNow = true;
		SocketManager.Instance.RequestExit();
		Application.Quit();
    }
}
