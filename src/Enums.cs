using UnityEngine;

/// <summary>
/// Every number the fights rest on, in one place: enemy stats by stage, unit stats by grade, the
/// race bonuses the relics write, and the timings and rates of attacks, skills and buffs.
/// </summary>
public static class Enums
{
    public static Vector2 CenterPosition = new Vector2(3.5f, 0f);

    /// <summary>
    /// Bonus fractions by race (the six colours), written by TotemManager: 0.2 per relic level.
    /// </summary>
    public static float[] RACE_DAMAGEBONUS = new float[6];
    public static float[] RACE_HPBONUS = new float[6];

    /// <summary>
    /// Seconds between two attacks, and between two skills.
    /// </summary>
    public const float AttackDelay = 1f;
    public const float SkillDelay = 6f;

    /// <summary>
    /// How long a skill's stun, buff, armour or poison lasts, in seconds.
    /// </summary>
    public const float SkillTime = 3f;

    /// <summary>
    /// A skill hits for this many attacks.
    /// </summary>
    public const float SkillDamageRate = 3f;

    /// <summary>
    /// An attack buff multiplies the damage; a speed buff divides the attack delay.
    /// </summary>
    public const float BuffAtkRate = 1.5f;
    public const float BuffSpdRate = 2f;

    /// <summary>
    /// Share of the damage that armour takes away, or that armour down adds.
    /// </summary>
    public const float ArmorRate = 0.5f;

    /// <summary>
    /// Enemies grow by 15% a stage: stage 0 hits for 3 and has 20 HP.
    /// </summary>
    public static float returnNormalMobDamage(int stage)
    {
        return Mathf.Round(3f * Mathf.Pow(1.15f, stage));
    }

    public static float returnNormalMobHp(int stage)
    {
        return Mathf.Round(20f * Mathf.Pow(1.15f, stage));
    }

    /// <summary>
    /// Units grow by 120% a grade: grade 0 hits for 10 and has 60 HP, so three of them clear stage
    /// 0 and one alone falls.
    /// </summary>
    public static float returnMonsterDamage(int grade)
    {
        return Mathf.Round(10f * Mathf.Pow(2.2f, grade));
    }

    public static float returnMonsterHp(int grade)
    {
        return Mathf.Round(60f * Mathf.Pow(2.2f, grade));
    }

    /// <summary>
    /// The stage whose enemy stats a dungeon boss takes (times ten): five stages a dungeon level.
    /// </summary>
    public static int GetDungeonBossAbilityLevel(int level, int type)
    {
        return level * 5 + type;
    }
}
