/*
 * Cycles a sprite sequence on this object's Image every frame, restarting at the first sprite each
 * time fTimeLength elapses; Show and Hide switch the Image's GameObject on and off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimationLoop : MonoBehaviour
{
    [SerializeField] private float fTimeLength;
    [SerializeField] private Sprite[] sprite;
    private Image myImage;
    private float fCurrentTime = 0;
    private float fFrame;

    private void Awake()
    {
        myImage = GetComponent<Image>();
        // The frame length is fixed here, so later changes to fTimeLength or sprite are not picked
        // up.
        fFrame = fTimeLength / sprite.Length;
    }

    public void Show()
    {
        myImage.gameObject.SetActive(true);
    }
    public void Hide()
    {
        myImage.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        fCurrentTime += Time.deltaTime;
        // Resets to 0 instead of carrying the overshoot forward, which also keeps the index below
        // sprite.Length.
        if (fCurrentTime >= fTimeLength)
            fCurrentTime = 0.0f;
        myImage.sprite = sprite[(int)(fCurrentTime / fFrame)];
    }
}
