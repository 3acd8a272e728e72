using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A side's yard in battle: the units it can build, with the build points and skill points that
/// pay for them and recover over time. A unit costing more build points than skill points is paid
/// in build points, the others in skill points.
/// </summary>
public class VS2PlayerBuilding
{
    public int playerId;
    public List<VSPlayerUnitInfo> unitInfos = new List<VSPlayerUnitInfo>();

    /// <summary>
    /// The build point cost of each unit, in unitInfos' order.
    /// </summary>
    public List<int> unitBuildPoint = new List<int>();
    List<int> _unitSkillPoint = new List<int>();

    public int point = 10;
    public int maxPoint = 30;

    /// <summary>
    /// Build points a second.
    /// </summary>
    public float recoverSpeed = 1f;

    public int skillPoint;
    public int maxSkillPoint = 10;

    /// <summary>
    /// Skill points a second, and what research, held captures and buffs add.
    /// </summary>
    public float skillRecoverSpeed = 0.1f;
    public float techSkillRecoverSpeedAdd;
    public float captureSkillRecoverSpeedAdd;
    public float buffSkillRecoverSpeedAdd;

    float _pointTimer;
    float _skillPointTimer;

    public float realRecoverSpeed
    {
        get { return recoverSpeed; }
    }

    public float realSkillRecoverSpeed
    {
        get { return skillRecoverSpeed + techSkillRecoverSpeedAdd + captureSkillRecoverSpeedAdd + buffSkillRecoverSpeedAdd; }
    }

    public VS2PlayerBuilding(int playerId, List<VSPlayerUnitInfo> unitInfos)
    {
        this.playerId = playerId;
        this.unitInfos = unitInfos;
        for (int i = 0; i < unitInfos.Count; i++)
        {
            VSUnitConfigDefine config = VSUnitConfigDefine.Get(unitInfos[i].name);
            unitBuildPoint.Add(config.buildPoint);
            _unitSkillPoint.Add(config.buildSkillPoint);
        }
    }

    bool _PaysInPoints(int index)
    {
        return unitBuildPoint[index] > _unitSkillPoint[index];
    }

    public void AddPoint(int add)
    {
        point = Mathf.Min(maxPoint, point + add);
    }

    /// <summary>
    /// How many of the unit the points on hand pay for.
    /// </summary>
    public int MaxBuildCount(int index)
    {
        if (_PaysInPoints(index))
        {
            return point / unitBuildPoint[index];
        }
        return _unitSkillPoint[index] > 0 ? skillPoint / _unitSkillPoint[index] : 0;
    }

    /// <summary>
    /// Builds up to count of the unit in the lane, as many as can be paid, one behind the other,
    /// and pays for them; returns how many were built.
    /// </summary>
    public int CreateUnit(int index, int channel, int count)
    {
        if (index < 0 || index >= unitInfos.Count)
        {
            return 0;
        }
        count = Mathf.Min(count, MaxBuildCount(index));
        for (int i = 0; i < count; i++)
        {
            if (_PaysInPoints(index))
            {
                point -= unitBuildPoint[index];
            }
            else
            {
                skillPoint -= _unitSkillPoint[index];
            }
            if (playerId == 0)
            {
                VS2BattleMain.instance.CreateUnitPlayer0(unitInfos[index], channel, i * 60f);
            }
            else
            {
                VS2BattleMain.instance.CreateUnitEnemy1(unitInfos[index], channel, i * 60f);
            }
        }
        return Mathf.Max(0, count);
    }

    public void Update(float dt)
    {
        _pointTimer += dt * realRecoverSpeed;
        while (_pointTimer >= 1f)
        {
            _pointTimer -= 1f;
            AddPoint(1);
        }
        _skillPointTimer += dt * realSkillRecoverSpeed;
        while (_skillPointTimer >= 1f)
        {
            _skillPointTimer -= 1f;
            skillPoint = Mathf.Min(maxSkillPoint, skillPoint + 1);
        }
    }
}
