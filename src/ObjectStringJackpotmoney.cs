/*
 * Shows a long amount as digit sprites. Set hides every image, clamps the value to the range 10000
 * to 999999999999, and fills images from index 0 using the digits read from last to first, so
 * listImage[0] holds the ones digit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectStringJackpotmoney : MonoBehaviour
{
    [SerializeField] private List<Sprite> sprite;
    [SerializeField] private List<Image> listImage; 

    public void Set(long _n)
    {
        for(int i=0; i<listImage.Count; i++)
        {
            listImage[i].gameObject.SetActive(false);
        }

        if(_n > 999999999999)
        {
            _n = 999999999999;
        }
        else if(_n < 10000)
        {
            _n = 10000;
        }

        string str_money = string.Format("{0}", _n);

        int _nListImageIndex = 0;
        for (int i = str_money.Length-1; i >= 0; i--)
        {
            // Subtracting '0' turns each digit character into a sprite index from 0 to 9, so
            // sprite needs ten entries and listImage needs at least twelve for the clamped
            // maximum.
            listImage[_nListImageIndex].sprite = sprite[str_money[i] - '0'];
            listImage[_nListImageIndex].gameObject.SetActive(true);
            _nListImageIndex++;
        }
        
    }
}
