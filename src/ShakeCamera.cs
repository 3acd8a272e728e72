/*
 * Shakes the tk2d camera around a base position captured in Awake. Shake sets the amplitude and
 * duration, and Update swings the camera back and forth until the timer runs out, then holds it at
 * the base.
 */
using System;
using UnityEngine;

// 屏幕晃动
public class ShakeCamera : MonoBehaviour
{
    float m_ShakerTimer;
    float m_ShakerDuration;
    Vector2 m_ShakerFactor;
    int m_ShakerTime;
    Vector3 m_Position;

    private void Awake() {
        m_Position=transform.position;
    }

    public void Shake(int shakeCount=5,float shakeDis=15f)
    {
        //默认上下左右抖动5次左右
        Vector2 factor = new Vector2(0.5f, 0.5f) + UnityEngine.Random.insideUnitCircle * 0.5f;
        // Each component of factor lies in 0 to 1, so each axis swings up to shakeDis either way.
        m_ShakerFactor = factor * shakeDis;
        m_ShakerDuration = 0.05f;
        // Each half-swing lasts 0.05 s, so the default count of 5 gives 0.275 s.
        m_ShakerTimer = m_ShakerDuration * (shakeCount + 0.5f);
    }

    void Update() {
        if (m_ShakerTimer > 0)
        {
            float timer = Mathf.PingPong(m_ShakerTimer, m_ShakerDuration);
            Vector2 pos = Vector2.Lerp(-m_ShakerFactor, m_ShakerFactor, timer / m_ShakerDuration);
            tk2dCamera.Instance.transform.position = m_Position+new Vector3(pos.x, pos.y);
            m_ShakerTimer -= Time.deltaTime;
        }
        else
        {
            // Reset on every idle frame, so any other move of the camera is overwritten.
            tk2dCamera.Instance.transform.position =m_Position;
        }
    }
}
