/*
 * Singleton subclass with only an empty constructor and no members.
 */
using UnityEngine;

public class AchievementManager : Singleton<AchievementManager>
{
    public AchievementManager()
    {
    }
}
