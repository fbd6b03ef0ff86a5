/*
 * Plays a sprite sequence once on an Image over fTimeLength seconds, holds the last frame for one
 * frame, then destroys its GameObject from Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SpriteAnimation : MonoBehaviour
{
   [SerializeField] private Image myImage;
   [SerializeField] private float fTimeLength;
   [SerializeField]private Sprite[] sprite;
   private float fCurrentTime = 0;
   private bool bDestroy;
   public float GetTimeLength() { return fTimeLength; }
   private void Awake()
   {
      if (myImage == null)
         myImage = GetComponent<Image>();
   }
   void Start()
   {
      StartCoroutine(routineAnimation());
   }

   // Update is called once per frame
   void Update()
   {
      if(bDestroy == true)
         Destroy(gameObject);
   }

   IEnumerator routineAnimation()
   {
      // Each sprite gets an equal share of the time: with 1 s and 10 sprites, fFrame is 0.1 s and
      // 0.35 s shows index 3. Because the loop runs only while time is below fTimeLength, the
      // index stays below sprite.Length.
      float fFrame = fTimeLength / sprite.Length;

      while (fCurrentTime < fTimeLength)
      {
         myImage.sprite = sprite[(int)(fCurrentTime / fFrame)];
         fCurrentTime += Time.deltaTime;
         yield return null;
      }
      myImage.sprite = sprite[sprite.Length - 1];
      yield return null;
      bDestroy = true;
   }

}
