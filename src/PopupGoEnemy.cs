/*
 * Animates an image by swapping between two sprites every half second, with bSpr2Shown tracking
 * which sprite is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupGoEnemy : MonoBehaviour
{
    [SerializeField] Image img;
    [SerializeField] Sprite spr1;
    [SerializeField] Sprite spr2;

    float fTime = 0.0f;
    bool bSpr2Shown = false;
    private void Update()
    {
        fTime += Time.deltaTime;
        if (fTime > 0.5f)
        {
            // The timer is reset to zero rather than reduced by 0.5, so leftover frame time is
            // dropped.
            fTime = 0.0f;

            if (bSpr2Shown)
            {
                img.sprite = spr1;
            }
            else
            {
                img.sprite = spr2;
            }

            bSpr2Shown = !bSpr2Shown;
        }
    }


}
