/*
 * Queues jackpot announcement strings and plays them one at a time on a lobby label and a game
 * label. AddText formats an entry and appends it to the queue. Update takes the head of the queue
 * whenever nothing is animating and starts the same coroutine on both labels: fade in, hold, type
 * the text out, hold, fade out. The bAction flag keeps one entry on screen at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class JackpotManager : MonoBehaviour 
{
    static JackpotManager s_Instance = null;
    public static JackpotManager Instance { get { return s_Instance; } }

	public static bool IsInstance()
	{
		return s_Instance != null;
	}

    [SerializeField] Text textLobby;
    [SerializeField] Text textGame;

    List<string> listText = new List<string>();

    bool bAction = false;
    private void OnDestroy()
	{
		s_Instance = null;
	}

	private void Awake()
	{
		s_Instance = this;

        // Both labels start fully transparent, and textGame also takes textLobby's RGB color.
        Color c = textLobby.color;
        c.a = 0.0f;
        textLobby.color = c;
        textGame.color = c;
    }

    void Update()
    {
        // StartCoroutine runs routineShowJackpot up to its first yield at once, so bAction is
        // already true by the next frame and the next entry waits.
        if(!bAction && listText.Count > 0)
        {
            StartCoroutine(routineShowJackpot(textLobby, listText[0]));
            StartCoroutine(routineShowJackpot(textGame, listText[0]));
            listText.RemoveAt(0);
        }
    }

    public void AddText(string _szID, long _nMoney)
    {
        // {1:N0} adds group separators with no decimals, so 1234 becomes 1,234.
        listText.Add(string.Format("{0}님   {1:N0}백만알", _szID, _nMoney));
    }

    /// <summary>
    /// Each run takes about 1 s to fade in, holds 2 s, types at 0.1 s per character, holds 3 s and
    /// takes about 1 s to fade out, so a 20-character text lasts about 9 s.
    /// </summary>
    IEnumerator routineShowJackpot(Text objText, string _szText)
    {
        bAction = true;

        objText.text = _szText;

        float alpha = 0.0f;
        Color c = objText.color;
        while (alpha < 1.0f)
        {
            alpha += Time.deltaTime;
            c.a = alpha;
            objText.color = c;
            yield return null;
        }

        c.a = 1;
        objText.color = c;
        yield return new WaitForSeconds(2.0f);

        string szShowText = "";
        for (var i = 0; i < _szText.Length; i++)
        {
            szShowText += _szText[i];
            objText.text = szShowText;
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(3.0f);

        while (alpha > 0.0f)
        {
            alpha -= Time.deltaTime;
            c.a = alpha;
            objText.color = c;
            yield return null;
        }

        c.a = 0;
        objText.color = c;

        bAction = false;

    }
}
