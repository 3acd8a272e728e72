using UnityEngine;

/// <summary>
/// A lane's capture point at the middle of the field. A side whose units stand near it while the
/// other's do not takes it after captureTime seconds; each point held speeds up its owner's skill
/// points.
/// </summary>
public class VS2ChannelCapture
{
    public enum Own
    {
        Neutral,
        Player,
        Enemy,
    }

    const float captureRadius = 300f;
    const float captureTime = 3f;

    public int channel;
    public Own curOwn = Own.Neutral;

    Own _taking = Own.Neutral;
    float _timer;

    public VS2ChannelCapture(int channel)
    {
        this.channel = channel;
    }

    bool _Near(int player)
    {
        Vector3 point = new Vector3(VSConst.battleVSmoveChannelPosX[channel], 0f, 0f);
        foreach (VSUnitAI ai in VS2BattleMain.instance.chlUnits[player][channel])
        {
            if (ai != null && ai.unit.isValid && CibaDir2D.DistanceLessThan(ai.unit.position, point, captureRadius))
            {
                return true;
            }
        }
        return false;
    }

    public void Update(float dt)
    {
        bool player = _Near(0), enemy = _Near(1);
        Own taker = player == enemy ? Own.Neutral : player ? Own.Player : Own.Enemy;
        if (taker == Own.Neutral || taker == curOwn)
        {
            _taking = Own.Neutral;
            return;
        }
        if (taker != _taking)
        {
            _taking = taker;
            _timer = captureTime;
        }
        _timer -= dt;
        if (_timer <= 0f)
        {
            curOwn = taker;
            _taking = Own.Neutral;
        }
    }
}
