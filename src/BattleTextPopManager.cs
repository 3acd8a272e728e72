using UnityEngine;

/// <summary>
/// The numbers that pop up over units in battle, such as hp healed: a text at the point that goes
/// away by itself after a second.
/// </summary>
public class BattleTextPopManager
{
    public static void DrawAddHp(int hp, int faction, Vector3 position, bool large)
    {
        GameObject go = new GameObject("BattleTextPop");
        go.transform.position = position;
        TextMesh text = go.AddComponent<TextMesh>();
        text.text = "+" + hp;
        Object.Destroy(go, 1f);
    }
}
