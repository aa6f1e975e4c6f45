/*
 * Stores int values in PlayerPrefs. The best scores and continue flags are read-only properties
 * over fixed keys, each reading 0 or false until something writes that key.
 */
using UnityEngine;
using XFramework;

/// <summary>
/// 记录管理: int values kept in PlayerPrefs, with each mode's best score and continue flag.
/// </summary>
public class RecordMgr : XSingleton<RecordMgr>
{
    protected RecordMgr() { }

    public int ReadIntConfig(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public void WriteIntConfig(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public int BestScore { get { return ReadIntConfig("score", 0); } }
    public int BestScoreAdvanced { get { return ReadIntConfig("scoreAdvanced", 0); } }
    public int BestScoreRBG { get { return ReadIntConfig("bestScoreRBG", 0); } }
    public int BestScoreCatchCup { get { return ReadIntConfig("bestScoreCatchCup", 0); } }

    /// <summary>
    /// Only a stored 1 counts as true, so 2 or -1 reads as false.
    /// </summary>
    public bool IsGameContinue { get { return ReadIntConfig("isGameContinue", 0) == 1; } }
    public bool IsGameContinueAdvanced { get { return ReadIntConfig("isGameContinueAdvanced", 0) == 1; } }
    public bool IsGameContinueRBG { get { return ReadIntConfig("isGameContinueRBG", 0) == 1; } }
}
