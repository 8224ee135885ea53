// Stand-in for the Facebook SDK (global namespace, as the scripts use it): Init and ActivateApp only,
// each printing what the SDK would do.
using System;
using UnityEngine;

public static class FB
{
    public static bool IsInitialized { get; private set; }

    public static void Init(Action onInitComplete)
    {
        IsInitialized = true;
        onInitComplete();
    }

    public static void ActivateApp() => Host.Print("FB activate app");
}
