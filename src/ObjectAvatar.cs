/*
 * Sets and toggles a single avatar image from a serialized sprite list.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectAvatar : MonoBehaviour {

    [SerializeField]
    private Sprite[] sprAvatar;

    [SerializeField]
    private Image myImage;
    
    public void SetAvatar(int _nIdx)
    {
        // Indexes out of range, such as -1 or Length, fall back to sprite 0.
        if (_nIdx < 0 || _nIdx >= sprAvatar.Length)
            _nIdx = 0;
        myImage.sprite = sprAvatar[_nIdx];
    }

    public void Show()
    {
        myImage.enabled = true;
    }

    public void Hide()
    {
        myImage.enabled = false;
    }
    
}
