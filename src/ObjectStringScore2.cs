/*
 * Shows one sprite for a small count: 0 hides it, and values above 9 show sprite[9], so sprite
 * needs ten entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectStringScore2 : MonoBehaviour
{
    [SerializeField] private List<Sprite> sprite;
    [SerializeField] private Image img;

    public void Set(int _n)
    {
        img.gameObject.SetActive(false);

        if (_n == 0)
            return;

        _n = Mathf.Min(_n, 9);

        img.sprite = sprite[_n];
        img.gameObject.SetActive(true);
    }
}
