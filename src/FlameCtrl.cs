using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine flames of a unit or missile, lit in its faction's colour.
/// </summary>
public class FlameCtrl
{
    List<FlameEffectBase> _flames = new List<FlameEffectBase>();

    public void AddEffect(Transform root, int faction)
    {
        foreach (FlameEffectBase flame in root.GetComponentsInChildren<FlameEffectBase>(true))
        {
            flame.Play(Common.factions[faction].mainColor);
            flame.StartFlame();
            _flames.Add(flame);
        }
    }

    /// <summary>
    /// The flames burn long, as for a sprint, until StopSprint.
    /// </summary>
    public void StartSprint()
    {
        for (int i = 0; i < _flames.Count; i++)
        {
            _flames[i].StartSprint(float.MaxValue);
        }
    }

    public void StopSprint()
    {
        for (int i = 0; i < _flames.Count; i++)
        {
            _flames[i].StopSprint();
        }
    }
}
