/// <summary>
/// Values run from 0 in declaration order, so reordering changes them.
/// </summary>
public enum FireControl
{
    Hold, //持续攻击
    Once, //自动攻击
    OnceRightNow, //让子弹马上攻击
    Release,
}

//移动控制
public enum MoveControl
{
    Forward, //向前
    Brake, //制动
    Backward, //向后
    None, //无控制
}
