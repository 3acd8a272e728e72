using System;
using UnityEngine;

/// <summary>
/// The controller of a merchant that a mission event sends across the field: it flies from its
/// start to its end without fighting, listed in the lane it is over. At the end it reports its
/// arrival and leaves the field; destroyed on the way, it reports its death.
/// </summary>
public class VSUnitAI_Merchant : VSUnitAI
{
    Vector3 _end;
    Action _onArrive;
    Action _onDead;
    bool _arrived;

    public void SetMerchant(Vector3 start, Vector3 end, Action onArrive, Action onDead)
    {
        transform.position = start;
        _end = end;
        _onArrive = onArrive;
        _onDead = onDead;
        unit.FaceTo(end - start);
    }

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        int chl = 0;
        for (int i = 1; i < VSConst.battleVSmoveChannelPosX.Length; i++)
        {
            if (Mathf.Abs(unit.position.x - VSConst.battleVSmoveChannelPosX[i]) < Mathf.Abs(unit.position.x - VSConst.battleVSmoveChannelPosX[chl]))
            {
                chl = i;
            }
        }
        if (chl != channel)
        {
            VS2BattleMain.instance.chlUnits[player][channel].Remove(this);
            VS2BattleMain.instance.chlUnits[player][chl].AddLast(this);
            channel = chl;
        }

        if ((unit.position - _end).Z0().sqrMagnitude < 1f)
        {
            _arrived = true;
            UnitManager.Unregister(unit);
            Destroy(gameObject);
            _onArrive();
            return true;
        }
        unit.MoveTo(new Vector3(_end.x, _end.y, 1f));
        return true;
    }

    void OnDestroy()
    {
        // Gone with its hp spent: it died on the way.
        if (!_arrived && unit.curHp <= 0)
        {
            _onDead();
        }
    }
}
