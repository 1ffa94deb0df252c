/*
 * Scales a bar's filling along x to a ratio clamped between 0 and 0.97.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public Transform filling;

    public void SetRatio(float value)
    {
        float rate = Mathf.Clamp01(value);
        filling.localScale = new Vector3(Mathf.Clamp(rate,0,0.97f), 1, 0.78f);
    }
}
