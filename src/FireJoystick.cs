/*
 * On-screen aim stick: pointer down and drag move the knob within movementRange of its base and
 * publish the unit direction and its angle through static fields shared by all instances; release
 * recentres the knob and clears isDown.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Represents the on-screen joystick that allows the player to aim weapons.
/// </summary>
public class FireJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{

    public int movementRange;
    public RectTransform buttonBack;
    public RectTransform buttonKnob;
    public static Vector2 direction;
    public static float angle;
    public static bool isDown;

    void Start()
    {
        isDown = false;
    }

    /// <summary>
    /// resets the position of the joystick when the tap is lifted.
    /// </summary>
    public void Reset()
    {
        buttonKnob.position = buttonBack.position;
        isDown = false;
    }

    void MyUpdate(PointerEventData data)
    {
        Vector2 pos = data.position;
        Vector2 backPos = buttonBack.position;
        Vector2 dir = pos - backPos;
        // A zero offset keeps the previous direction and angle instead of normalising a zero
        // vector.
        if (dir.sqrMagnitude > 0)
        {
            // Example: with range 50 and a touch 80 px to the right, the knob sits 50 px right,
            // direction is (1,0) and angle is 0.
            if (dir.magnitude > movementRange)
            {
                pos = backPos + dir.normalized * movementRange;
            }
            buttonKnob.position = pos;
            direction = dir.normalized;
            // Degrees counterclockwise from +x, in (-180, 180].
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
        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        buttonKnob.position = buttonBack.position;
        isDown = false;
    }
}
