/*
 * On-screen debug log that keeps the last 20 strings. It starts as 20 newline entries, so new
 * lines fill the box from the bottom, and Update rebuilds the Text from the list every frame.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class TextDebug : MonoBehaviour
{
    [SerializeField] private Text textMessage;
    [SerializeField] private bool bTime;

    private List<string> listString = new List<string>();


    private void Start()
    {
        ResetMessage();
    }

    /// <summary>
    /// 전체 메세지 제거
    /// </summary>
    public void ResetMessage()
    {
        listString.Clear();
        for (int i = 0; i < 20; i++)
        {
            listString.Add("\n");
        }
    }

    private void Update()
    {
        // The list's capacity only sizes the builder's initial buffer, not its final length.
        StringBuilder stringBuilder = new StringBuilder(listString.Capacity);
        foreach (var i in listString)
        {
            stringBuilder.AppendLine(i);
        }

        textMessage.text = stringBuilder.ToString();
    }

    /// <summary>
    /// 디버그 로그 생성
    /// </summary>
    /// <param name="_str"></param>
    public void AddMessage(string _str)
    {
        // When bTime is set, the message gets a red hours:minutes:seconds:milliseconds stamp and
        // is itself grayed, using rich-text color tags that the Text component renders.
        if (bTime)
        {
            DateTime date = DateTime.Now;
            string strTime = string.Format("<color=#ff0000>{0:00}:{1:00}:{2:00}:{3:000}]</color>", date.Hour, date.Minute, date.Second, date.Millisecond);

            _str = "<color=#aaaaaa>" + _str + "</color>";

            listString.Add(strTime + _str);
        }
        else
        {
            listString.Add(_str);
        }


        // Dropping the oldest entry after each add keeps the list at 20 once ResetMessage has
        // filled it.
        if (listString.Count > 20)
            listString.RemoveAt(0);
    }
}
