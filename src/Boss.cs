using System.Collections.Generic;

/// <summary>
/// Every enemy, normal ones included. InitBoss puts it on FightManager's list; at death it
/// despawns, and OnDisable takes it off the list.
/// </summary>
public class Boss : LivingEntity
{
    /// <summary>
    /// The skill cast every Enums.SkillDelay seconds, set per prefab: -1 none (a normal enemy),
    /// 0 BOSS_DO_AGGRO, 1 BOSS_DO_HEAL, 2 BOSS_DO_STURN, 3 BOSS_DO_ATTACKALL, 4 BOSS_DO_ATTACKTHREE;
    /// the dungeon bosses 5 BOSS_DUNGEON_ATTACKALL, 6 BOSS_DUNGEON_HEAL, 7 BOSS_DUNGEON_STURNALL.
    /// </summary>
    public int SkillIndex = -1;

    public void InitBoss(float dmg, float hp)
    {
        DoCancleAll();
        CurrentDamage = dmg;
        SkillDamage = dmg * Enums.SkillDamageRate;
        TempMaxHealth = hp;
        health = hp;
        isAlive = true;
        FightManager.Instance.AddOnBossList(this);
    }

    private void OnDisable()
    {
        FightManager.Instance.RemoveOnBossList(this);
    }

    protected override void DoSkill()
    {
        SkillManager s = SkillManager.Instance;
        switch (SkillIndex)
        {
            case 0: s.BOSS_DO_AGGRO(this); break;
            case 1: s.BOSS_DO_HEAL(this); break;
            case 2: s.BOSS_DO_STURN(this); break;
            case 3: s.BOSS_DO_ATTACKALL(this); break;
            case 4: s.BOSS_DO_ATTACKTHREE(this); break;
            case 5: s.BOSS_DUNGEON_ATTACKALL(this); break;
            case 6: s.BOSS_DUNGEON_HEAL(this); break;
            case 7: s.BOSS_DUNGEON_STURNALL(this); break;
        }
    }

    protected override LivingEntity GetRandomEnemy()
    {
        return FightManager.Instance.GetRandomMonster();
    }

    protected override List<LivingEntity> GetEnemies()
    {
        return MixManager.Instance.CurrentSpawnedMonster.FindAll(m => m.isAlive).ConvertAll(m => (LivingEntity)m);
    }

    protected override void OnDamaged(float dmg)
    {
        FightManager.Instance.BossReceiveDamage(dmg);
        if (!isAlive)
            GameManager.SetDespawn(myTransform);
    }

    protected override void OnHealed()
    {
        FightManager.Instance.CheckAndSetEnemyHPGage();
    }
}
