using EZ_Pooling;
using UnityEngine;

/// <summary>
/// The game's shared events and field helpers. The events are static delegates: managers add
/// their handlers in Awake and the flow raises them, so each must have a handler before it is
/// raised.
/// </summary>
public static class GameManager
{
    public delegate void GameEvent();

    public static GameEvent OnResetFight;
    public static GameEvent OnRebirth;
    public static GameEvent OnJoinDungeon;
    public static GameEvent OnDungeonFightStart;
    public static GameEvent OnDungeonFightInit;
    public static GameEvent OnDungeonFightFinished;
    public static GameEvent OnDungeonToHomeStart;
    public static GameEvent OnDungeonToHomeFin;

    /// <summary>
    /// Back to the pool; the object's OnDisable takes it off the boss or skill list.
    /// </summary>
    public static void SetDespawn(Transform target)
    {
        EZ_PoolManager.Despawn(target);
    }

    /// <summary>
    /// The ground is level, so a head stands at the field's centre height plus its offset.
    /// </summary>
    public static float GetCurrentY(Transform target, float offset)
    {
        return Enums.CenterPosition.y + offset;
    }

    /// <summary>
    /// The height where an enemy spawned at that spot stands.
    /// </summary>
    public static float GetMaxY(Vector2 position)
    {
        return Enums.CenterPosition.y;
    }

    /// <summary>
    /// One picture for every levelsPerStep levels: with 5, levels 0-4 show picture 0 and 5-9 picture 1.
    /// </summary>
    public static int returnInvideIndex(int level, int levelsPerStep)
    {
        return level / levelsPerStep;
    }
}
