/*
 * Once Delay seconds have passed since start, the light dims by Down intensity units per second
 * each frame and is clamped at zero; _time keeps growing.
 */
using UnityEngine;

public class csLightControl : MonoBehaviour
{
    public Light _lihgt;
    float _time=0;
    public float Delay = 0.5f;
    public float Down = 1;

    void Update()
    {
        _time = _time + Time.deltaTime;
        if (_time > Delay)
        {
            if (_lihgt.intensity > 0)
            {
                _lihgt.intensity = _lihgt.intensity - Time.deltaTime * Down;
            }
            if (_lihgt.intensity <= 0)
            {
               _lihgt.intensity = 0;
            }
        }
    }
}
