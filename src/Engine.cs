/// <summary>
/// A unit's drive: its speed, with what buffs add, and how fast it turns.
/// </summary>
public class Engine
{
    public float moveSpeedBase;

    /// <summary>
    /// Speed that buffs and controllers add for a while.
    /// </summary>
    public float moveSpeedBuffAdd;

    public float rotateSpeed = 180f;

    public float moveSpeed
    {
        get { return UnityEngine.Mathf.Max(0f, moveSpeedBase + moveSpeedBuffAdd); }
    }

    public string ToMoveSpeedText()
    {
        return Const.AttributeText("MoveSpeed", moveSpeed.ToString());
    }

    /// <summary>
    /// The main frame sets the engine; other parts add their speed.
    /// </summary>
    public void Add(EngineGainInfo info, bool isMain)
    {
        if (isMain)
        {
            moveSpeedBase = info.moveSpeed;
            if (info.rotateSpeed > 0f)
            {
                rotateSpeed = info.rotateSpeed;
            }
        }
        else
        {
            moveSpeedBase += info.moveSpeed;
        }
    }
}
