/*
 * Sprite color component that can keep the x/y scale ratio recorded at Awake. If that ratio has
 * changed by Start, it stretches local y or widens local x to restore it.
 */
using UnityEngine;

public class SpriteGlow : SpriteColor
{
    public bool keepScaleRatio = true;
    private float _scaleRatio = 1f;

    protected override void Awake()
    {
        base.Awake();
        if (keepScaleRatio) _scaleRatio = transform.lossyScale.x / transform.lossyScale.y;
    }

    protected virtual void Start()
    {
        if (keepScaleRatio)
        {
            var curScaleRatio = transform.lossyScale.x / transform.lossyScale.y;
            if (Mathf.Abs(curScaleRatio - _scaleRatio) > 0.01f)
            {
                var ratio = curScaleRatio / _scaleRatio;
                // For example, a stored ratio of 1 and a current ratio of 2 give ratio 2, so local
                // y doubles and x/y returns to 1.
                if (ratio > 1f) transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * ratio, 1f);
                else transform.localScale = new Vector3(transform.localScale.x / ratio, transform.localScale.y, 1f);
            }
        }
    }
}
