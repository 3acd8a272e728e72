/*
 * Delegate types for reporting an ad load failure and a video reward.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public delegate void AdsLoadFailDelegate(string msg);
public delegate void AdsVideoRewarded(string type, int amount);
