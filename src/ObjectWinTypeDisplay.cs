/*
 * Activates entries of winTypelist for codes found in two arrays. From myWinType, 6 shows index 3
 * and 3 shows index 5; from enemyWinType, 1 shows index 1 and 2 shows index 0; other codes are
 * ignored. Set only switches entries on, so Init must clear earlier results first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectWinTypeDisplay : MonoBehaviour
{
    [SerializeField] private List<GameObject> winTypelist = new List<GameObject>();

    public void Init()
    {
        foreach (GameObject winType in winTypelist)
            winType.SetActive(false);
    }
    
    public void Set(int[] myWinType, int[] enemyWinType)
    {
        foreach (int _n in myWinType)
        {
            switch (_n)
            {
                case 6:
                    winTypelist[3].SetActive(true);
                    break;
                case 3:
                    winTypelist[5].SetActive(true);
                    break;
            }
        }

        foreach (int _n in enemyWinType)
        {
            switch (_n)
            {
                case 1:
                    winTypelist[1].SetActive(true);
                    break;
                case 2:
                    winTypelist[0].SetActive(true);
                    break;
            }
        }
    }
}
