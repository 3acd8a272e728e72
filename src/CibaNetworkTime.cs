using System;
using UnityEngine;
using CibaNet;

/// <summary>
/// The time the game trusts for recoveries and production: the time server's answer, moved on by
/// the real time that has passed since it came.
/// </summary>
public class CibaNetworkTime
{
    public static readonly DateTime NO_INIT_DATETIME = DateTime.MinValue;

    static DateTime _serverTime = NO_INIT_DATETIME;
    static float _answerRealtime;

    public static bool isStateOK { get; private set; }

    public static DateTime time
    {
        get
        {
            return _serverTime.AddSeconds(Time.realtimeSinceStartup - _answerRealtime);
        }
    }

    /// <summary>
    /// Asks the server once; until the answer comes, isStateOK stays false.
    /// </summary>
    public static void Init()
    {
        if (isStateOK)
            return;

        NetworkTimeServer.Request((bool ok, DateTime answer) =>
        {
            if (!ok)
                return;
            _serverTime = answer;
            _answerRealtime = Time.realtimeSinceStartup;
            isStateOK = true;
        });
    }

    public static bool IsNoInitTime(DateTime dateTime)
    {
        return dateTime == NO_INIT_DATETIME;
    }
}
