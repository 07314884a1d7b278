/*
 * Holds the player's four stats as static, process-wide values, and callers pick one by the
 * integer constants below. GetStat reads a stat and ChangeStat adjusts one. CombatUI reads FOCUS
 * to set how long a cast lasts.
 */
using UnityEngine;

public static class StatsHandler
{
    public const int SKILL = 0;
    public const int CONFIDENCE = 1;
    public const int ATTACK = 2;
    public const int FOCUS = 3;

    public static int skill = 10;
    public static int confidence = 6;
    public static int attack = 5;
    public static int focus = 8;

    public static readonly string playerName = "";
    public static readonly string ghostName = "Nick Ghastley";

    /// <summary>
    /// An unknown index returns 0 rather than throwing.
    /// </summary>
    public static int GetStat(int index)
    {
        switch (index)
        {
            case SKILL:
                return skill;
            case CONFIDENCE:
                return confidence;
            case ATTACK:
                return attack;
            case FOCUS:
                return focus;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Adds change to the chosen stat, and a negative change lowers it. An unknown index does
    /// nothing, and no bounds are kept.
    /// </summary>
    public static void ChangeStat(int index, int change)
    {
        switch (index)
        {
            case SKILL:
                skill += change;
                break;
            case CONFIDENCE:
                confidence += change;
                break;
            case ATTACK:
                attack += change;
                break;
            case FOCUS:
                focus += change;
                break;
        }
    }
}
