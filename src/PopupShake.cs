/*
 * Brief card-reveal popup. Set puts three card sprites on a panel placed at one of two fixed
 * positions, depending on _bMy. Update then swaps the panel between two sprites about every 0.2
 * seconds and destroys the popup after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupShake : MonoBehaviour
{
    [SerializeField] private Sprite sprPanel1;
    [SerializeField] private Sprite sprPanel2;
    [SerializeField] private Image imgPanel;

    [SerializeField] private Image imgCard1;
    [SerializeField] private Image imgCard2;
    [SerializeField] private Image imgCard3;

    private float fTime;
    private bool bPanel2Shown;

    private float fTimeClose;

    public void Set(string _cardState1, string _cardState2, string _cardState3, bool _bMy)
    {
        imgCard1.sprite = CardSpriteManager.Instance.GetCardSprite(_cardState1);
        imgCard2.sprite = CardSpriteManager.Instance.GetCardSprite(_cardState2);
        imgCard3.sprite = CardSpriteManager.Instance.GetCardSprite(_cardState3);

        if (_bMy)
            imgPanel.transform.localPosition = new Vector3(219f, -92f, 0f);
        else
            imgPanel.transform.localPosition = new Vector3(219f, 115f, 0f);

    }

    private void Update()
    {
        fTime += Time.deltaTime;
        // The timer is reset to 0 rather than reduced by 0.2, so each swap happens on the first
        // frame after 0.2 seconds have passed.
        if (fTime > 0.2f)
        {
            fTime = 0f;
            bPanel2Shown = !bPanel2Shown;

            if (bPanel2Shown) imgPanel.sprite = sprPanel2;
            else imgPanel.sprite = sprPanel1;
        }

        // The close timer starts counting from the first frame, whether or not Set has been
        // called.
        fTimeClose += Time.deltaTime;
        if (fTimeClose > 1.5f)
        {
            Destroy(gameObject);
        }
    }
}
