/*
 * Sets the room type from the fourth launch argument, if there is one, and shows the matching
 * sprite: sprHasu for type 0 and sprGosu otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectDifficult : MonoBehaviour {
    private Image imgDifficult;

    [SerializeField]
    private Sprite sprHasu;
    [SerializeField]
    private Sprite sprGosu;

    // Use this for initialization
    void Awake()
    {
        imgDifficult = GetComponent<Image>();
        string[] strArray = GlobalStaticData.arguments;
        if (strArray.Length > 3)
        {
            // int.Parse throws on an argument that is not numeric.
            GlobalStaticData.roomtype = int.Parse(strArray[3]);
        }
        imgDifficult.sprite = GlobalStaticData.roomtype == 0 ? sprHasu : sprGosu;
    }
}
