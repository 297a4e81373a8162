using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a family of skill rules: each casts through SkillManager's entry point in a started
/// fight, with whoever should not act frozen, and checks the exact change.
/// </summary>
public class SkillTests
{
    static SkillManager Skills => SkillManager.Instance;

    static Game Fight(string units, int stage)
    {
        var game = new Game(("FieldMonsters", units), ("MaxStage", stage));
        game.WaitUntil(() => FightManager.Instance.StartFight);
        return game;
    }

    static void Freeze(IEnumerable<LivingEntity> side)
    {
        foreach (LivingEntity e in side)
            e.GetSturn(100f);
    }

    static float Hp(IEnumerable<LivingEntity> side) => side.Sum(e => e.health);

    /// <summary>Hits each with dmg and gives what each lost.</summary>
    static float[] Hit(IEnumerable<LivingEntity> side, float dmg) => side.ToList().Select(e =>
    {
        float h = e.health;
        e.TakeDamage(null, dmg, 0);
        return h - e.health;
    }).ToArray();

    [Fact]
    public void Effects_AHitTakesTheSkillDamageFromOneEnemyAnEndedFightTakesNothingAndAllDespawn()
    {
        using var game = Fight("30,31", 45);
        Freeze(Game.Units);
        Freeze(Game.Enemies);
        Dictionary<Boss, float> before = Game.Enemies.ToDictionary(e => e, e => e.health);
        Skills.DO_A(Game.Units[0]);
        game.Wait(0.5f);
        // 515 damage a grade-6 unit, three times for a skill.
        Assert.Equal(new[] { 1545f }, before.Select(b => b.Value - b.Key.health).Where(d => d != 0f));

        Skills.DO_A(Game.Units[0]);
        Skills.BOSS_DO_ATTACKALL(Game.Enemies[0]);
        Skills.PetSkill_1(1f);
        Assert.Equal(3, Skills.SkillsList.Count);
        float units = Hp(Game.Units);
        Hit(Game.Enemies, 1e9f);
        // With no enemy left, an effect has no target and goes back at once.
        Skills.DO_A(Game.Units[0]);
        game.Wait(0.5f);
        Assert.False(FightManager.Instance.StartFight);
        Assert.Equal(units, Hp(Game.Units));
        Assert.Empty(Skills.SkillsList);
        Assert.Empty(Object.FindObjectsOfType<SkillEffect>());
    }

    [Fact]
    public void StunAndAggro_TheEnemyHitsOnlyTheCasterAndStopsForTheSkillTime()
    {
        using var game = Fight("30,31", 9);
        Freeze(Game.Units);
        Monster caster = Game.Units[1];
        Skills.DO_J(caster);
        Assert.All(Game.Enemies, e => Assert.Same(caster, e.targetMob));
        Boss enemy = Game.Enemies.First(e => e.SkillIndex < 0);
        foreach (Boss e in Game.Enemies.ToList())
        {
            if (e != enemy)
                GameManager.SetDespawn(e.myTransform);
        }
        float full = caster.health, hit = enemy.CurrentDamage;
        game.WaitUntil(() => caster.health < full);
        Assert.Equal(full - hit, caster.health);

        // Cast right after a hit: hits due 1, 2 and 3 s later are lost, the next comes at 4 s.
        Skills.DO_C(Game.Units[0]);
        game.Wait(3.85f);
        Assert.Equal(full - hit, caster.health);
        game.Wait(0.5f);
        Assert.Equal(full - 2 * hit, caster.health);
        Assert.Equal(Game.Units[0].TempMaxHealth, Game.Units[0].health);
    }

    [Fact]
    public void Armour_HalvesWhatTheUnitsTakeArmourDownRaisesItByHalfForTheSkillTime()
    {
        using var game = Fight("30,31", 9);
        Freeze(Game.Units);
        Freeze(Game.Enemies);
        Skills.DO_I(Game.Units[0]);
        Skills.DO_S(Game.Units[0]);
        game.Wait(0.5f);
        Assert.Equal(new[] { 5f, 5f }, Hit(Game.Units, 10f));
        Assert.Equal(new[] { 10f, 10f, 10f, 10f, 10f, 15f }, Hit(Game.Enemies, 10f).OrderBy(d => d));
        game.Wait(3f);
        Assert.Equal(new[] { 10f, 10f }, Hit(Game.Units, 10f));
        Assert.All(Hit(Game.Enemies, 10f), d => Assert.Equal(10f, d));
    }

    [Fact]
    public void HealAndRevive_TheLivingHealUpToTheirMaximumTheDeadStayDownTillARevive()
    {
        using var game = Fight("51,30,31", 9);
        Freeze(Game.Units);
        Freeze(Game.Enemies);
        Monster caster = Game.Units[0], hurt = Game.Units[1], dead = Game.Units[2];
        caster.TakeDamage(null, 20000f, 0);
        hurt.TakeDamage(null, 1000f, 0);
        dead.TakeDamage(null, 1e9f, 0);
        Skills.DO_T(caster);
        game.Wait(0.5f);
        Assert.Equal(caster.TempMaxHealth - 20000f + caster.SkillDamage, caster.health);
        Assert.Equal(hurt.TempMaxHealth, hurt.health);
        Assert.Equal(0f, dead.health);
        Assert.False(dead.isAlive);

        // Only one comes back, the last dead on the list.
        hurt.TakeDamage(null, 1e9f, 0);
        Skills.DO_N(caster);
        Assert.True(dead.isAlive);
        Assert.Equal(dead.TempMaxHealth, dead.health);
        Assert.False(hurt.isAlive);
    }

    [Fact]
    public void BossAttackAllAndHeal_EveryLivingUnitTakesTheSkillDamageEveryEnemyHealsHalfTheDamage()
    {
        using var game = Fight("30,31,32", 9);
        Freeze(Game.Units);
        Freeze(Game.Enemies);
        Boss boss = Game.Enemies.First(e => e.SkillIndex >= 0);
        Hit(Game.Units.Take(1), 1e9f);
        Skills.BOSS_DO_ATTACKALL(boss);
        game.Wait(0.5f);
        Assert.Equal(0f, Game.Units[0].health);
        Assert.All(Game.Units.Skip(1), u => Assert.Equal(u.TempMaxHealth - boss.SkillDamage, u.health));

        Game.Enemies[1].TakeDamage(null, 3f, 0);
        Hit(Game.Enemies.Where(e => e != Game.Enemies[1]), 20f);
        Skills.BOSS_DO_HEAL(boss);
        float heal = Mathf.Round(boss.CurrentDamage * 0.5f);
        Assert.All(Game.Enemies, e => Assert.Equal(e == Game.Enemies[1] ? e.TempMaxHealth : e.TempMaxHealth - 20f + heal, e.health));
    }

    [Fact]
    public void BossStuns_StopTheUnitsButThoseWithPassiveA()
    {
        using var game = Fight("30,59", 70);
        Freeze(Game.Enemies);
        Monster unit = Game.Units[0], immune = Game.Units[1];
        Boss a = Game.Enemies[0], b = Game.Enemies[1];
        unit.GetAggro(a);
        immune.GetAggro(b);
        float full = a.health;

        // Lands at 0.75 s, before the first hit: the unit then hits at 4 s, the immune one each second.
        Skills.BOSS_DO_STURN(a);
        game.Wait(3.5f);
        Assert.Contains("Immuned", game.Log);
        Assert.Equal(full, a.health);
        Assert.Equal(full - 3 * immune.CurrentDamage, b.health);
        game.Wait(1f);
        Assert.Equal(full - unit.CurrentDamage, a.health);

        // Lands at 4.9 s: the hits due at 5, 6 and 7 s are lost, the next comes at 8 s.
        Skills.BOSS_DUNGEON_STURNALL(a);
        game.Wait(3.3f);
        Assert.Equal(full - unit.CurrentDamage, a.health);
        Assert.Equal(full - 7 * immune.CurrentDamage, b.health);
        game.Wait(0.5f);
        Assert.Equal(full - 2 * unit.CurrentDamage, a.health);
    }

    [Fact]
    public void Pets_TheThunderPetStunsEveryEnemyTheFirePetHitsEachForAShareOfAllUnitsDamage()
    {
        using var game = Fight("6,7,8", 9);
        Freeze(Game.Units);
        float full = Hp(Game.Units);
        Skills.PetSkill_3(2f);
        // Lands at 0.4 s: the hits due at 1 and 2 s are lost, the next come at 3 s.
        game.Wait(2.8f);
        Assert.Equal(full, Hp(Game.Units));
        game.Wait(0.5f);
        Assert.Equal(full - Game.Enemies.Sum(e => e.CurrentDamage), Hp(Game.Units));

        Freeze(Game.Enemies);
        Dictionary<Boss, float> before = Game.Enemies.ToDictionary(e => e, e => e.health);
        Skills.PetSkill_1(0.5f);
        game.Wait(0.5f);
        // Half of three times 22.
        Assert.All(before, e => Assert.Equal(e.Value - 33f, e.Key.health));
    }

    [Fact]
    public void UnitSkills_NolimitHitsEveryEnemyBuffsDoubleTheHitsAndRaiseTheirDamagePoisonTicksOverTheSkillTime()
    {
        using var game = Fight("0", 20);
        Freeze(Game.Enemies);
        Monster unit = Game.Units[0];
        float hp = Hp(Game.Enemies);
        game.WaitUntil(() => Hp(Game.Enemies) < hp);

        // Cast right after a hit: the hits of 1 and 2 s later go to all five.
        Dictionary<Boss, float> before = Game.Enemies.ToDictionary(e => e, e => e.health);
        Skills.DO_E(unit);
        game.Wait(2.5f);
        Assert.All(before, e => Assert.Equal(e.Value - 20f, e.Key.health));

        game.Wait(1f);
        hp = Hp(Game.Enemies);
        game.WaitUntil(() => Hp(Game.Enemies) < hp);
        Assert.Equal(hp - 10f, Hp(Game.Enemies));
        // Attack at once, speed half a second later: five hits of 15 in the next 3 s, not two of 10.
        hp = Hp(Game.Enemies);
        Skills.DO_G(unit);
        Skills.DO_B(unit);
        game.Wait(3f);
        Assert.Equal(hp - 75f, Hp(Game.Enemies));

        Freeze(Game.Units);
        hp = Hp(Game.Enemies);
        // 2.3 times the unit's 10 damage, a third each second.
        Skills.DO_L(unit);
        game.Wait(1.2f);
        Assert.Equal(hp - 23f / 3f, Hp(Game.Enemies), 3);
        game.Wait(2.5f);
        Assert.Equal(hp - 23f, Hp(Game.Enemies), 3);
    }
}
