using UnityEngine;

/// <summary>
/// A shot's controller on its model: New once when the model is made, Init each time it is fired.
/// </summary>
public interface IBullet
{
    void New(Model model, InfoBullet infoBullet, int faction);

    void Init(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info);
}
