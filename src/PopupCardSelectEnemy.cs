/*
 * Shows the two given card strings on two ObjectCard slots, each set with true.
 */
using UnityEngine;

public class PopupCardSelectEnemy : MonoBehaviour
{
    [SerializeField] ObjectCard objCard1;
    [SerializeField] ObjectCard objCard2;

    public void Set(string szCard1, string szCard2)
    {
        objCard1.Set(szCard1, true);
        objCard2.Set(szCard2, true);
    }
}
