/*
 * Displays a star reward amount with a cover image that fades in over about one second, stays for
 * three seconds, fades out, and is then removed through Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectAnimationStar : MonoBehaviour {

    [SerializeField]
    private Text textMoney;
    [SerializeField]
    private Image imgCover;

    private bool bDestroy;

    public void Set(long _money)
    {
        // The #,### format gives an empty string for 0, so 0 shows only the suffix, while 1234
        // shows 1,234.
        textMoney.text = _money.ToString("#,###") + "백만알";
    }

    // Use this for initialization
    void Start () {
        StartCoroutine(routineAnimation());

        SoundManager.Instance.PlaySE(SoundManager.SE.event1);
    }
	
	// Update is called once per frame
	void Update () {
        if (bDestroy)
            Destroy(this.gameObject);
    }

    private IEnumerator routineAnimation()
    {
        float fTime = 0;
        while( fTime<1f )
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
            imgCover.color = new Color(1, 1, 1, 1-fTime);
            yield return null;
        }
        // Alpha is set to exactly 0 after the loop, whose last step can leave a negative value.
        imgCover.color = new Color(1, 1, 1, 0);

        bDestroy = true;
    }
}
