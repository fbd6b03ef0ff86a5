/*
 * Shows an int score as digit sprites capped at 99999999. Images are filled from index 0 with the
 * ones digit first, and each is resized to its sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectStringScore : MonoBehaviour
{
    [SerializeField] private List<Sprite> sprite;
    [SerializeField] private List<Image> listImage; 

    public void Set(int _n)
    {
        foreach (var image in listImage)
        {
            image.gameObject.SetActive(false);
        }

        // The cap keeps a positive score at eight digits or fewer, so eight images are enough.
        _n = Mathf.Min(_n, 99999999);

        string strScore = string.Format("{0}", _n);

        {
            int _nListImageIndex = 0;
            for (int i = strScore.Length-1; i >= 0; i--)
            {
                listImage[_nListImageIndex].sprite = sprite[strScore[i] - '0'];
                listImage[_nListImageIndex].gameObject.SetActive(true);
                // Each digit image takes its sprite's own pixel size, so digits of different
                // widths are not stretched.
                listImage[_nListImageIndex].SetNativeSize();
                _nListImageIndex++;
            }
        }
    }
}
