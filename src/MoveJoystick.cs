/*
 * Implements an on-screen joystick that publishes its pointer direction and angle in static fields
 * for other code to read. The knob is kept within movementRange of the base. Releasing recenters
 * the knob and zeroes the direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public int movementRange;
    public RectTransform buttonBack;
    public RectTransform buttonKnob;

    public static Vector2 direction;
    public static float angle;

    public void Reset()
    {
        buttonKnob.transform.position = buttonBack.transform.position;
        direction = Vector2.zero;
    }

    void MyUpdate(PointerEventData data)
    {
        Vector2 position = data.position;
        Vector2 buttonPos = buttonBack.transform.position;

        Vector2 dir = position - buttonPos;
        // A pointer exactly on the base keeps the previous direction and angle.
        if (dir.sqrMagnitude > 0)
        {
            // Example: with range 100, a pointer 150 pixels right of the base puts the knob 100 to
            // the right, with direction (1, 0) and angle 0.
            if (dir.magnitude > movementRange)
            {
                position = buttonPos + dir.normalized * movementRange;
            }
            buttonKnob.transform.position = position;
            direction = dir.normalized;

            angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        MyUpdate(eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        MyUpdate(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        buttonKnob.transform.position = buttonBack.transform.position;
        direction = Vector2.zero;
    }
}
