/*
 * Checks single rules and refusals with the same Game fixture, which is seeded with saved values
 * and driven by commands and waits. These cover fresh-save values, stage composition and rewards,
 * losing, merge limits, tutorial blocks, potion cooldowns, diamond purchases, the relic incomes
 * and dungeon entry. Assertions after Restart or after quit show what was saved.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and refusals that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void AFreshSaveStartsWithDiamondsForARelicAndThreePotions()
    {
        using var game = new Game();
        // A fresh save holds 0 gold, 100 diamonds, 3 potions and MaxStage 0.
        Assert.Equal(new[] { 0, 100, 3, 0 }, new[] { DataManager.GOLD, DataManager.Diamonds, DataManager.Potion, DataManager.MaxStage });
        Assert.Equal("0 / 12", UIManager.Instance.SupplyText.text);
    }

    [Fact]
    public void EveryFifthStageAddsAMidBossEveryTenthABossEveryFiftiethIsABigBossAlone()
    {
        // Stage 4 is the fifth stage: six enemies, and the first one has 1.5 times the normal
        // health. Stage 9, the tenth, also shows the boss text. Stage 49, the fiftieth, is one
        // enemy with 10 times the health.
        foreach ((int stage, int enemies, bool bossText, float bossRate) in new[] { (4, 6, false, 1.5f), (9, 6, true, 1.5f), (49, 1, true, 10f) })
        {
            using var game = new Game(("FieldMonsters", "0"), ("MaxStage", stage));
            game.WaitUntil(() => Game.Enemies.Count > 0);
            Assert.Equal(enemies, Game.Enemies.Count);
            Assert.Equal(Enums.returnNormalMobHp(stage) * bossRate, Game.Enemies[0].TempMaxHealth);
            Assert.Equal(bossText, UIManager.Instance.BossStageText.gameObject.activeSelf);
            // The clear reward is 100 + stage / 5 × 50 with integer division. Stage 4 pays 100,
            // stage 9 pays 150 and stage 49 pays 100 + 9 × 50 = 550.
            Assert.Equal(100 + stage / 5 * 50, FightManager.Instance.CurrentClearReward);
        }
    }

    [Fact]
    public void ASingleFirstGradeUnitLosesTheFirstStageWhichNeverFallsBelowTheFirst()
    {
        using var game = new Game(("FieldMonsters", "0"));
        // A loss shows the reward mob, so waiting for it waits for the loss at stage 0.
        game.WaitUntil(() => RewardActionManager.Instance.MobObjisShowing);
        Assert.Equal(0, DataManager.CurrentStage);
        Assert.Equal(0, DataManager.GOLD);
    }

    [Fact]
    public void OnlyTwoUnitsOfOneTypeBelowTheLastGradeMerge()
    {
        // Indices 0 and 1 are two different first-grade types. Two units of 54 are LEVEL_S_1, the
        // last grade.
        using var game = new Game(("FieldMonsters", "0,1,54,54"));
        // All three mixes are refused: different types, a unit with itself, and the last grade.
        // The field is left unchanged.
        game.Run("mix 0 1");
        game.Run("mix 0 0");
        game.Run("mix 2 3");
        Assert.Equal(new[] { MobType.LEVEL_E_1, MobType.LEVEL_E_2, MobType.LEVEL_S_1, MobType.LEVEL_S_1 }, Game.Units.Select(u => u.myType));
    }

    [Fact]
    public void TheTutorialBlocksEscapeTheBookAndPotionSkillsAndQuittingEndsIt()
    {
        using var game = new Game(("CompleteTutorial", false));
        game.Run("key escape");
        Assert.False(UIManager.Instance.QuitPanel.gameObject.activeSelf);
        game.Run("click BookButton");
        Assert.False(DictionaryManager.Instance.DictionaryPanel.gameObject.activeSelf);
        // Called directly, because during the tutorial the potion skill is hidden. No potion is
        // spent.
        SkillManager.Instance.TotemSkills(0);
        Assert.Equal(3, DataManager.Potion);
        // Quitting during the tutorial saves it as complete.
        game.Run("quit");
        Assert.True(Engine.HasQuit);
        Assert.True(ObscuredPrefs.GetBool("CompleteTutorial"));
    }

    [Fact]
    public void APotionSkillCoolsDownAndABuffStaysOffUntilTheStageEnds()
    {
        using var game = new Game(("FieldMonsters", "6,7,8"), ("Potion", 5));
        CheckSkillsDelay heal = SkillManager.Instance.SkillChecker[1], buff = SkillManager.Instance.SkillChecker[2];
        game.WaitUntil(() => FightManager.Instance.StartFight);
        game.Run("click SkillChecker1/SkillButton");
        game.Run("click SkillChecker2/SkillButton");
        Assert.False(heal.SkillButton.enabled);
        foreach (LivingEntity fighter in Game.Units.Concat<LivingEntity>(Game.Enemies))
        {
            // Every fighter is stunned past the heal's cooldown, so the stage cannot end during
            // the Wait. That leaves the heal re-enabled by its cooldown alone and the buff still
            // off.
            fighter.GetSturn(heal.CoolTime + 1f);
        }
        game.Wait(heal.CoolTime);
        Assert.True(heal.SkillButton.enabled);
        Assert.False(buff.SkillButton.enabled);
        int stage = DataManager.CurrentStage;
        game.WaitUntil(() => DataManager.CurrentStage != stage);
        Assert.True(buff.SkillButton.enabled);
        // The two uses took two potions, 5 → 3.
        Assert.Equal(3, DataManager.Potion);
    }

    [Fact]
    public void PurchasesShortOfDiamondsAreRefusedAndAPackageSellsOnce()
    {
        using var game = new Game(("Diamonds", 540));
        // Diamond button 15 costs 500 (540 → 40). It gives five supply levels, raising the cap
        // from 12 to 17.
        game.Run("click DiaButtons15.btn");
        Assert.Equal(40, DataManager.Diamonds);
        Assert.Equal(5, DataManager.SupplyArtiLevel);
        Assert.Equal(17, DataManager.MaxSupplyCount);
        // With 40 diamonds, the race health relic and package 3 are both refused and the denied
        // clip plays.
        TotemManager.Instance.OnPurchaseRaceHp(2);
        InappManager.Instance.PurchasePackage_3();
        Assert.Equal(0, DataManager.MyRaceArtiHPLevels[2]);
        Assert.False(DataManager.PACKAGE_3);
        Assert.True(game.Played("OnDeniedClip"));
        DataManager.SetDia(true, 1000);
        InappManager.Instance.PurchasePackage_2();
        Assert.Equal(1040, DataManager.Diamonds);
        game.Restart();
        // After the restart, button 15 stays sold out and disabled.
        Assert.Equal("SOLD OUT", UIManager.Instance.DiaButtons[15].CostText.text);
        Assert.False(UIManager.Instance.DiaButtons[15].btn.enabled);
    }

    [Fact]
    public void TheGoldRelicPaysByFlyingCoinsThatRaisingThePanelLandsAtOnceTheDiamondRelicPaysToo()
    {
        using var game = new Game(("GoldArtiLevel", 2), ("DiaArtiLevel", 1));
        // The gold relic's coins are still flying at 10.5 s, so no gold has landed.
        game.Wait(10.5f);
        Assert.Equal(0, DataManager.GOLD);
        game.Run("click PanelUpButton");
        // Raising the panel lands the flying coins at once: 20 gold at relic level 2.
        Assert.Equal(20, DataManager.GOLD);
        game.Wait(50f);
        // After 50 more seconds, diamond relic level 1 has added one diamond to the fresh-save
        // 100.
        Assert.Equal(101, DataManager.Diamonds);
    }

    [Fact]
    public void ALostDungeonGoesHomeAndNoDungeonCanBeJoinedFromInsideOne()
    {
        using var game = new Game(("FieldMonsters", "0"));
        game.Run("click Columns1/JoinButton");
        game.WaitUntil(() => FightManager.Instance.currentFightMode == CurrentFightMode.DUNGEON && FightManager.Instance.StartFight);
        // While a dungeon fight runs, the join buttons of the other dungeons are disabled.
        Assert.Equal("Columns0/JoinButton is disabled\n", Program.Run("click Columns0/JoinButton"));
        game.WaitUntil(() => FightManager.Instance.currentFightMode == CurrentFightMode.NORMAL);
        // A single unit loses dungeon 1. Its pet stays at level 0 and joining is enabled again
        // back home.
        Assert.Equal(0, DataManager.PET_Levels[1]);
        Assert.True(DungeonManager.Instance.Columns[0].JoinButton.enabled);
    }
}
