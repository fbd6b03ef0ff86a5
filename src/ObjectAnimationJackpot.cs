/*
 * Shows a jackpot amount banner whose cover image fades in over about one second, holds for five
 * seconds, fades out, and then the object destroys itself. Start launches the coroutine and plays
 * the event sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectAnimationJackpot : MonoBehaviour
{
    [SerializeField]
    private Text textMoney;
    [SerializeField]
    private Image imgCover;

    private bool bDestroy;

    public void Set(long _money)
    {
        textMoney.text = string.Format("{0:N0}백만알", _money);
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(routineAnimation());
        SoundManager.Instance.PlaySE(SoundManager.SE.event1);
    }

    // Update is called once per frame
    void Update()
    {
        // The coroutine only raises bDestroy, and Update destroys the object on a later frame.
        if (bDestroy)
            Destroy(this.gameObject);
    }

    private IEnumerator routineAnimation()
    {
        float fTime = 0;
        while (fTime < 1f)
        {
            fTime += Time.deltaTime;
            imgCover.color = new Color(1, 1, 1, fTime);
            yield return null;
        }
        // The last loop frame can push fTime past 1, so alpha is set to exactly 1 here.
        imgCover.color = new Color(1, 1, 1, 1);

        yield return new WaitForSeconds(5f);

        fTime = 0;
        while (fTime < 1f)
        {
            fTime += Time.deltaTime;
            imgCover.color = new Color(1, 1, 1, 1 - fTime);
            yield return null;
        }
        imgCover.color = new Color(1, 1, 1, 0);

        bDestroy = true;
    }
}
