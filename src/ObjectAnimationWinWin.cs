/*
 * Shows a win amount with a plus sign, fading the cover in for about one second, holding for three
 * seconds and fading out before Update destroys it. The victory sound plays on Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectAnimationWinWin : MonoBehaviour
{
    [SerializeField]
    private Text textMoney;
    [SerializeField]
    private Image imgCover;

    private bool bDestroy;

    public void Set(long _money)
    {
        // Example: 5000 renders as +5,000 followed by the suffix, and 0 renders as only + and the
        // suffix.
        textMoney.text = "+" + _money.ToString("#,###") + "백만알";
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(routineAnimation());
        SoundManager.Instance.PlaySE(SoundManager.SE.eventVic);
    }

    // Update is called once per frame
    void Update()
    {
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
        imgCover.color = new Color(1, 1, 1, 1);

        yield return new WaitForSeconds(3f);

        fTime = 0;
        while (fTime < 1f)
        {
            fTime += Time.deltaTime;
            imgCover.color = new Color(1, 1, 1, 1 - fTime);
            yield return null;
        }
        imgCover.color = new Color(1, 1, 1, 0);

        // Update reads this flag and destroys the object on a later frame.
        bDestroy = true;
    }
}
