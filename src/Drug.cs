/*
 * Drags the object with the mouse. On each drag frame the cursor is projected into world space at
 * the object's own screen depth, and the object's z is kept, so it moves only within its plane.
 */
using UnityEngine;

public class Drug : MonoBehaviour {

    void OnMouseDrag()
    {
        Vector3 objectPoint = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 mousePoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, objectPoint.z);
        Vector3 mouseWorldPoint = Camera.main.ScreenToWorldPoint(mousePoint);
        mouseWorldPoint.z = transform.position.z;
        transform.position = mouseWorldPoint;
    }
}
