using UnityEngine;

/// <summary>
/// Removes one child per frame, so n discarded children take n frames to clear.
/// </summary>
public class TrashManager : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if(transform.childCount > 0)
            Destroy(transform.GetChild(0).gameObject);
    }
}
