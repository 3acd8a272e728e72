/*
 * Handles target selection for units and for weapons. TargetFinder holds the chosen unit plus an
 * aim offset, which TargetFinderHelper.CalcAimRadius derives from the target's size whenever the
 * target is set. The unit finder just stores what it is given. The weapon finder scans the
 * opposing side's units for the nearest one in range and inside the weapon's arc. It caches the
 * result, so calls within 0.2 s of a check skip the scan.
 */
using System;
using UnityEngine;

//中间判断类结构

public class TargetFinderHelper
{
    public TargetFinderHelper()
    { }


    /// <summary>
        /// 寻找目标的时候，为了找到确切的点，设置一些参数
        /// </summary>
    public static void CalcAimRadius(Unit target, out float targetRadius, out float targetAngleDiff)
    {
        // Very large targets get a random radius between 0 and 0.6 of their bound radius and no
        // angle spread. Other targets get no radius, with an angle spread of 0.5 if their size is
        // Building or smaller and 2.0 if larger. No target gives zeros.
        if (target != null)
        {
            if (target.isVeryLarge)
            {
                targetAngleDiff = 0;
                targetRadius = target.boundRadius * UnityEngine.Random.Range(0, 0.6f);
            }
            else
            {
                if (target.unitSize <= UnitSize.Building)
                {
                    targetRadius = 0;
                    targetAngleDiff = 0.5f;
                }
                else
                {
                    targetRadius = 0;
                    targetAngleDiff = 2.0f;
                }
            }
        }
        else
        {
            targetRadius = 0;
            targetAngleDiff = 0;
        }
    }
}
public class TargetFinder
{
    public Unit curTarget =null;
    //找到的Target的偏移量
    public float targetRadius = 0;
    public float targetAngleDiff = 0;
    public TargetFinder()
    { }
}



//单位：找敌人
public class TargetFinder_Unit2Enemy : TargetFinder
{
    public TargetFinder_Unit2Enemy()
    { }
    public void Set(Unit target)
    {
        // Offsets are recalculated only when the target changes, so setting the same target again
        // keeps the earlier random radius.
        if (this.curTarget != target)
        {
            this.curTarget = target;
            TargetFinderHelper.CalcAimRadius(curTarget, out targetRadius, out targetAngleDiff);
        }
    }
}

//武器：找敌人
//目标选择规则
//1 优先选择
//2 优先选择射程内
//3 优先选择扇形范围内（如果一个武器有扇形，有没有方向都可以选择）
//4 优先优先范围内+扇形范围内+距离最近的单位
//5 次优先 + 距离最近的单位（找不到的时候是为0）
public class TargetFinder_Weapon2Enemy : TargetFinder
{
    /// <summary>
    /// Holds the time of the last full search or confirmation. The cached target is reused without
    /// checks for 0.2 s after it.
    /// </summary>
    private float _time;

    public TargetFinder_Weapon2Enemy()
    {
    }
    
    //寻找可以出手的敌人
    public Unit Find(Unit myUnit, Transform shooter, AttackInfo info, float rotate, float rotateRange)
    {
        if (curTarget != null && curTarget.isValid)
        {
            // Within 0.2s of the last check the current target is kept without a range check;
            // after that it is kept only while it is still in range.
            if (Time.time < this._time + 0.2f)
            {
                return curTarget;
            }
            if (CibaDir2D.DistanceLessThan(curTarget.position, shooter.position, info.fireDistance))
            {
                this._time = Time.time;
                return curTarget;
            }
        }

        Unit resultA = null;
        Unit resultB = null;
        this._time = Time.time;
        float disRange2 = info.fireDistance * info.fireDistance;
        // The large starting values make the first candidate in each group always become the best.
        float distanceA = 100000000000;
        float distanceB = 100000000000;

        // The faction is derived as 1 - playerId, so player 0 searches side 1 and player 1
        // searches side 0.
        int faction = 1 - myUnit.playerId;
        UnitList myUnits = UnitManager.GetUnits(faction);
        foreach (Unit u in myUnits)
        {
            //如果不在射击范围内继续找
            Vector3 targetDir = u.position - shooter.position;
            float targetSquareDistance = targetDir.sqrMagnitude;
            float angle = CibaDir2D.Angle(targetDir, rotate);
            // A candidate must be closer than fireDistance, compared as squares to avoid a square
            // root. It must also lie within half of rotateRange from the rotate direction, so a
            // 120-degree arc accepts units up to 60 degrees off.
            if (targetDir.sqrMagnitude < disRange2 && angle < rotateRange / 2)
            {
                // Candidates more than 90 degrees off the facing go into a separate best. That
                // best is used only when no candidate lies within 90 degrees. For example, with
                // rotateRange 360, a unit at 120 degrees is chosen only if no in-range unit sits
                // within 90 degrees, even when it is nearer.
                if (angle > 90)
                {
                    if (distanceB > targetSquareDistance)
                    {
                        resultB = u;
                        distanceB = targetSquareDistance;
                    }
                }
                else
                {
                    if (distanceA > targetSquareDistance)
                    {
                        resultA = u;
                        distanceA = targetSquareDistance;
                    }
                }

            }
        }
        if (resultA != null)
            curTarget = resultA;
        else
            curTarget = resultB;

        //重新计算角度和半径
        TargetFinderHelper.CalcAimRadius(curTarget, out targetRadius, out targetAngleDiff);


        return curTarget;
    }

    public Unit Set(Unit myUnit, Transform shooter, AttackInfo info, float rotate, float rotateRange, Unit target)
    {
        // This uses the same cache as Find, except that the range check measures from the owning
        // unit's position rather than from the shooter's.
        if (curTarget != null && curTarget.isValid)
        {
            if (Time.time < this._time + 0.2f)
            {
                return curTarget;
            }
            if (CibaDir2D.DistanceLessThan(curTarget.position, myUnit.position, info.fireDistance))
            {
                this._time = Time.time;
                return curTarget;
            }
        }
        Vector3 targetDir = target.position - shooter.position;
        float targetSquareDistance = targetDir.sqrMagnitude;
        float angle = CibaDir2D.Angle(targetDir, rotate);
        float disRange2 = info.fireDistance * info.fireDistance;
        // The offered target is taken only if it is in range and inside the arc. Otherwise null is
        // returned and curTarget is left as it was.
        if (targetDir.sqrMagnitude < disRange2 && angle < rotateRange / 2)
        {
            curTarget = target;
            this._time = Time.time;
            TargetFinderHelper.CalcAimRadius(curTarget, out targetRadius, out targetAngleDiff);
            return target;
        }
        return null;
    }
}
