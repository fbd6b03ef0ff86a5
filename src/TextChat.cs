/*
 * Chat log that clones the textMessage template under parentContent for each AddMessage and keeps
 * the clones so ResetMessage can destroy them. Each frame, once the content is at least 196 units
 * tall, the content is shifted up so its last 196 units show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextChat : MonoBehaviour
{
    [SerializeField] private Text textMessage;

    [SerializeField] private Transform parentContent;
    private RectTransform parentContentTransform;

    private List<Text> listText = new List<Text>();


    private void Awake()
    {
        parentContentTransform = parentContent.GetComponent<RectTransform>();
    }

    /// <summary>
    /// 전체 메세지 제거
    /// </summary>
    public void ResetMessage()
    {
        while(listText.Count > 0)
        {
            Destroy(listText[0].gameObject);
            listText.RemoveAt(0);
        }
    }

    private void Update()
    {
        if(parentContentTransform.rect.height >= 196)
        {
            Vector3 pos = parentContent.localPosition;
            // A content height of 250 puts the content at y 54.
            pos.y = parentContentTransform.rect.height - 196;
            parentContent.localPosition = pos;
        }
    }

    public void AddMessage(string _str)
    {
        Text objText = Instantiate(textMessage, parentContent);

        objText.gameObject.SetActive(true);
        objText.text = _str;
        listText.Add(objText);
    }
}
