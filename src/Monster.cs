using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player unit. Its MobType gives its grade (type / 6, from 0) and race (type % 6: red, yellow,
/// green, brown, purple, blue); grades 6 to 10 (types 30-59) cast a skill.
/// </summary>
public class Monster : LivingEntity
{
    public MobType myType;
    public PassiveType myPassiveType;

    public int GetMyRaceIndex()
    {
        return (int)myType % 6;
    }

    private int GetMyGrade()
    {
        return (int)myType / 6;
    }

    /// <summary>
    /// Back to full health with no status; a revive mid-fight also refreshes the player gauge.
    /// </summary>
    public void Init(bool isRevive)
    {
        DoCancleAll();
        SetDamage();
        TempMaxHealth = Mathf.Round(Enums.returnMonsterHp(GetMyGrade()) * (1f + Enums.RACE_HPBONUS[GetMyRaceIndex()]));
        health = TempMaxHealth;
        isAlive = true;

        if (isRevive)
            FightManager.Instance.CheckAndSetPlayerHPGage();
    }

    /// <summary>
    /// Damage from the grade and the race relic's bonus.
    /// </summary>
    public void SetDamage()
    {
        CurrentDamage = Mathf.Round(Enums.returnMonsterDamage(GetMyGrade()) * (1f + Enums.RACE_DAMAGEBONUS[GetMyRaceIndex()]));
        SkillDamage = CurrentDamage * Enums.SkillDamageRate;
    }

    /// <summary>
    /// One row a grade from 6 to 10, in race order; grade 7 has no purple or blue skill.
    /// </summary>
    protected override void DoSkill()
    {
        int row = GetMyGrade() - 5;
        if (row < 0)
            return;

        SkillManager s = SkillManager.Instance;
        System.Action<LivingEntity>[][] skills =
        {
            new System.Action<LivingEntity>[] { s.DO_A, s.DO_B, s.DO_C, s.DO_D, s.DO_E, s.DO_F },
            new System.Action<LivingEntity>[] { s.DO_G, s.DO_H, s.DO_I, s.DO_J },
            new System.Action<LivingEntity>[] { s.DO_K, s.DO_L, s.DO_M, s.DO_N, s.DO_O, s.DO_P },
            new System.Action<LivingEntity>[] { s.DO_Q, s.DO_R, s.DO_S, s.DO_T, s.DO_U, s.DO_V },
            new System.Action<LivingEntity>[] { s.DO_W, s.DO_X, s.DO_Y, s.DO_Z, s.DO_ZZ, s.DO_ZZZ }
        };
        if (GetMyRaceIndex() < skills[row].Length)
            skills[row][GetMyRaceIndex()](this);
    }

    protected override LivingEntity GetRandomEnemy()
    {
        return FightManager.Instance.GetRandomBoss();
    }

    protected override List<LivingEntity> GetEnemies()
    {
        return FightManager.Instance.bossMobList.FindAll(b => b.isAlive).ConvertAll(b => (LivingEntity)b);
    }

    protected override void OnDamaged(float dmg)
    {
        FightManager.Instance.ReceiveDamage(dmg);
    }

    protected override void OnHealed()
    {
        FightManager.Instance.CheckAndSetPlayerHPGage();
    }
}
