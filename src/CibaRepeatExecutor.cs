using System;
using UnityEngine;

/// <summary>
/// Runs an action at most once every interval of real time, however often Update is called. With
/// runAtFirst the first Update runs it at once; otherwise the first run waits one interval.
/// </summary>
public class CibaRepeatExecutor
{
    float _last;
    bool _started;
    bool _runAtFirst;

    public CibaRepeatExecutor(bool runAtFirst)
    {
        _runAtFirst = runAtFirst;
    }

    public void Update(float interval, Action action)
    {
        float now = Time.realtimeSinceStartup;
        if (!_started)
        {
            _started = true;
            _last = now;
            if (!_runAtFirst)
                return;
        }
        else if (now - _last < interval)
        {
            return;
        }
        _last = now;
        action();
    }
}
