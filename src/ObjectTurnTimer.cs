/*
 * Turn countdown from 9 seconds drawn on this object's Image. InitTimer resets the time and
 * sprite, and StartTimer lets Update subtract frame time until zero, when the image hides and
 * IsTimeOver returns true. EndTimer stops and hides the timer without flagging time-over. Sprites
 * appear only in the last six seconds and pulse in alpha within each second. WaitForfOneSecond,
 * run as a coroutine, pauses the count for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectTurnTimer : MonoBehaviour
{
    private const float fMAX_TIME = 9.0f;
    public float fTime;
    
    /// <summary>
    /// Needs six sprites: index 0 shows under 1 second left, up to index 5 for 5 to 6 seconds.
    /// </summary>
    [SerializeField] private List<Sprite> sprTimer;

    private Image imgMy;

    private bool bStart;
    private bool bTimeOver;

    public bool IsTimeOver()
    {
        return bTimeOver;
    }

    private void Awake()
    {
        imgMy = GetComponent<Image>();
        // Calling EndTimer here leaves the image fully transparent until the timer is started and
        // reaches its last six seconds.
        EndTimer();
    }

    /// <summary>
    /// 타이머 초기화
    /// </summary>
    public void InitTimer()
    {
        fTime = fMAX_TIME;
        bTimeOver = false;
        imgMy.sprite = sprTimer[5];
    }

    /// <summary>
    /// 타이머 시작
    /// </summary>
    public void StartTimer()
    {
        bStart = true;
    }
    /// <summary>
    /// 타이머 종료
    /// 이미지 숨김
    /// </summary>
    public void EndTimer()
    {
        bStart = false;
        imgMy.color = new Color(1f, 1f, 1f, 0);       
        bTimeOver = false;
    }

    private void Update()
    {
        if (bStart)
        {
            // fTimeScale is 0 while WaitForfOneSecond runs, which freezes the countdown.
            fTime -= Time.deltaTime * fTimeScale;

            // When time runs out, counting stops and the image hides; bTimeOver stays true until
            // InitTimer or EndTimer clears it.
            if(fTime <= 0)
            {
                bStart = false;
                imgMy.color = new Color(1, 1, 1, 0);
                bTimeOver = true;
                return;
            }

            /// 타이머 이미지 전환
            if (fTime < 1)
            {
                imgMy.sprite = sprTimer[0];
            }
            else if (fTime < 2)
            {
                imgMy.sprite = sprTimer[1];
            }
            else if (fTime < 3)
            {
                imgMy.sprite = sprTimer[2];
            }
            else if (fTime < 4)
            {
                imgMy.sprite = sprTimer[3];
            }
            else if (fTime < 5)
            {
                imgMy.sprite = sprTimer[4];
            }
            else if (fTime < 6)
            {
                imgMy.sprite = sprTimer[5];
            }
            else
            {
                // With more than six seconds left the image stays transparent.
                imgMy.color = new Color(1, 1, 1, 0);
            }

            // 타이머 이미지 애니메이션
            if (fTime < 6)
            {
                // The fraction of the current second drives a pulse. As time falls from x.99 to
                // x.8 alpha rises from 0.7 to 1, it holds at 1 until x.4, then it falls back to
                // 0.7 by x.0; 3.9 seconds gives a fraction of 0.9 and alpha 0.85.
                float fTimeMod = fTime % 1;
                if (fTimeMod > 0.8f)
                {
                    float fAlpha = Mathf.Lerp(1.0f, 0.7f, (fTimeMod - 0.8f) * 5);
                    imgMy.color = new Color(1, 1, 1, fAlpha);
                }
                else if(fTimeMod < 0.4f)
                {
                    float fAlpha = Mathf.Lerp(0.7f, 1.0f, fTimeMod * 2.5f);
                    imgMy.color = new Color(1, 1, 1, fAlpha);
                }
                else
                {
                    imgMy.color = new Color(1, 1, 1, 1);
                }
            }
        }
    }

    private float fTimeScale = 1;   

    public IEnumerator WaitForfOneSecond()
    {
        // While this is 0, Update still runs but subtracts nothing, so the sprite and pulse stay
        // frozen for that second.
        fTimeScale = 0;
        yield return new WaitForSeconds(1);
        fTimeScale = 1;
    }
}
