/*
 * Holds three fixed pools of item names and picks one pool at random on each call, with the later
 * pools growing more likely as the score rises. GetDifficultyByScore returns the shared static
 * arrays themselves, so every caller gets the same array objects. The lazily created Instance has
 * no instance fields of its own.
 */
using UnityEngine;

public class GameData
{
    static GameData _instance;
    public static GameData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameData();
            }

            return _instance;
        }
    }
    public static string[] Level1 = new string[] {
        "Item1_0","Item2_0", "Item2_1", "Item3_0","Item3_1", "Item3_2",
        "Item3_3","Item3_4","Item3_5","Item4_0","Item4_1","Item4_2","Item4_3"
    };
    public static string[] Level2 = new string[]
        {
            "Item5_0","Item5_1","Item5_2","Item5_3","Item5_4","Item5_5"
        };
    public static string[] Level3 = new string[]
        {
            "Item5_6","Item5_7", "Item9_0"
        };

    public static string[] GetDifficultyByScore(int score)
    {
        // Random.Range with int arguments excludes the upper bound, so rand is 0..99. For example,
        // a score of 50 gives Level1 for 0–70 (71%), Level2 for 71–95 (25%) and Level3 for 96–99
        // (4%). Scores of 101–300 give 66/25/9, and anything higher gives 61/25/14.
        int rand = Random.Range(0, 100);
        if (score <= 100)
        {
            if (rand <= 70)
            {
                return Level1;
            }
            else if (rand <= 95)
            {
                return Level2;
            }
            else
            {
                return Level3;
            }
        }
        else if (score <= 300)
        {
            if (rand <= 65)
            {
                return Level1;
            }
            else if (rand <= 90)
            {
                return Level2;
            }
            else
            {
                return Level3;
            }
        }
        else
        {
            if (rand <= 60)
            {
                return Level1;
            }
            else if (rand <= 85)
            {
                return Level2;
            }
            else
            {
                return Level3;
            }
        }
    }
}
