/*
 * Lets the user drag objPanel. OnBeginDrag records the panel position and the pointer position.
 * OnDrag then places the panel at that start position plus the pointer's offset since the drag
 * began. SetIgnore turns dragging off or back on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MovePopup : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    [SerializeField] GameObject objPanel;

    bool isMoveLock = false;

    float curX;
    float curY;

    float mousex;
    float mousey;

    public void OnDrag(PointerEventData eventData)
    {
        if (isMoveLock)
            return;

        float movedx = eventData.position.x - mousex;
        float movedy = eventData.position.y - mousey;

        // z is always set to 0, whatever the panel's z was.
        Vector3 vec = new Vector3(curX + movedx, curY + movedy , 0);
        objPanel.transform.position = vec;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isMoveLock)
            return;

        curX = objPanel.transform.position.x;
        curY = objPanel.transform.position.y;

        mousex = eventData.position.x;
        mousey = eventData.position.y;
    }

    public void SetIgnore(bool isLock)
    {
        isMoveLock = isLock;
    }
}
