using System.Collections.Generic;

/// <summary>
/// Picks one of its events at random, each as likely as its weight.
/// </summary>
public class CibaWeightEvent<T>
{
    List<T> _events = new List<T>();
    List<float> _weights = new List<float>();
    float _total;

    public int Count
    {
        get { return _events.Count; }
    }

    public void AddEvent(T e, float weight)
    {
        _events.Add(e);
        _weights.Add(weight);
        _total += weight;
    }

    public void Clear()
    {
        _events.Clear();
        _weights.Clear();
        _total = 0f;
    }

    /// <summary>
    /// The default value when there is no event.
    /// </summary>
    public T Get()
    {
        float r = UnityEngine.Random.Range(0f, _total);
        for (int i = 0; i < _events.Count; i++)
        {
            if (r < _weights[i] || i == _events.Count - 1)
                return _events[i];
            r -= _weights[i];
        }
        return default(T);
    }
}
