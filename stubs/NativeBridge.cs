// Stand-in for the native ad and analytics bridge (MetaUnity, U3M.MetaMethodType): an ad, billing and
// analytics service that can't be had here. It prints each request it is sent and answers "" (no
// video is ready, nothing is paid for).
using UnityEngine;

public static class MetaUnity
{
    public static string invokeMeta(int id, string payload)
    {
        StandIn.Print("bridge: " + id + " " + payload);
        return string.Empty;
    }
}

namespace U3M
{
    public enum MetaMethodType
    {
        SetSceneID = 101,
        Event = 102,
        FormulaExperiment = 103,
        Share = 104
    }
}

// Stand-in for ElephantSDK, an analytics SDK: the game only imports its namespace.
namespace ElephantSDK
{
    public static class Elephant { }
}
