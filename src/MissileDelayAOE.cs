/*
 * AOE missile that drifts straight ahead at a fixed 250 units/s for 1.5 s before handing control
 * to the base missile update. Its Drone2Effect child, if present, pulses at the normal rate during
 * the drift. It switches to the fast pulse once guidance starts.
 */
using UnityEngine;

public class MissileDelayAOE : MissileAOE
{
    private Drone2Effect effect;
    private float delay = 1.5f;
    private float delayTimer = 1.5f;
    private bool changeColor;

    public override void New(Model model, InfoBullet infoBullet, int faction)
    {
        base.New(model, infoBullet, faction);
        effect = GetComponentInChildren<Drone2Effect>();
        if (effect != null)
            effect.SetColorFast(Common.factions[faction].focusColor);
    }

    public override void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.Init(p, dir, fromUnit, playerId, info);
        delayTimer = delay;
        changeColor = false;

        if (effect != null) effect.SetDurationNormal();
    }

    protected override void Update()
    {
        delayTimer -= Time.deltaTime;
        if (delayTimer < 0)
        {
            // The timer is clamped at zero so the base update runs on every later frame and the
            // effect switch happens once.
            delayTimer = 0;
            base.Update();

            if (!changeColor)
            {
                changeColor = true;
                if (effect != null) effect.SetDurationFast();
            }
        }
        else
        {
            float moveDistance = Time.deltaTime * 250f;
            transform.position += m_Direction * moveDistance;
            m_LeftDistance -= moveDistance;
        }
    }
}
