/*
 * Runs each player-facing feature end to end through a Game fixture. The fixture is built from
 * key/value pairs that the assertions later read back as saved values, and is then driven by Run
 * commands such as "click <name>", "key escape" and "mix i j", by Wait for game time, and by
 * WaitUntil for a condition to hold. Results are read from the Instance singletons, from
 * Game.Units and Game.Enemies, from ObscuredPrefs, and from game.Played and game.Log for sounds.
 * Assertions made after Restart show what was persisted. Each using block disposes its Game before
 * the next one is built.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, each driving the scene of play/ as a player does: buttons, keys and time.
/// </summary>
public class JobTests
{
    [Fact]
    public void Start_ShowsTheSavedCountersStageAndField()
    {
        using var game = new Game(("GOLD", 1234), ("Diamonds", 56), ("Potion", 7), ("MaxStage", 4), ("FieldMonsters", "0,6"));
        Assert.Equal("1234", UIManager.Instance.CoinText.text);
        Assert.Equal("56", UIManager.Instance.DiaText.text);
        Assert.Equal("7", UIManager.Instance.PotionText.text);
        // MaxStage 4 is shown as "5", so the stage text is one above the saved stage index.
        Assert.Equal("5", UIManager.Instance.IngameStageText.text);
        // The two type indices in "0,6" give two units against the starting cap of 12.
        Assert.Equal("2 / 12", UIManager.Instance.SupplyText.text);
        // Index 0 loads as LEVEL_E_1 and index 6 as LEVEL_D_1. That is the same +6 step that a
        // merge adds further down.
        Assert.Equal(new[] { MobType.LEVEL_E_1, MobType.LEVEL_D_1 }, Game.Units.Select(u => u.myType));
    }

    [Fact]
    public void Stages_AWinRaisesTheStagePaysAndSavesALossLowersItAndShowsTheRewardMob()
    {
        using (var game = new Game(("FieldMonsters", "0,1,2")))
        {
            // Three first-grade units clear stages 0 and 1. Each clear below stage 5 pays 100, so
            // the gold is 100 + 100 = 200. At that moment the saved MaxStage reads 1.
            game.WaitUntil(() => DataManager.CurrentStage == 2);
            Assert.Equal(200, DataManager.GOLD);
            Assert.Equal("3", UIManager.Instance.IngameStageText.text);
            Assert.Equal(1, ObscuredPrefs.GetInt("MaxStage"));
        }
        // A single unit loses at stage 2, so the stage falls to 1. The loss shows the fail image
        // and the reward mob.
        using (var game = new Game(("FieldMonsters", "0"), ("MaxStage", 2)))
        {
            game.WaitUntil(() => DataManager.CurrentStage == 1);
            Assert.True(UIManager.Instance.NoticeBox.FailImage.enabled);
            Assert.True(RewardActionManager.Instance.RewardMob.gameObject.activeSelf);
            game.WaitUntil(() => FightManager.Instance.StartFight);
            // When the next fight starts, the lone unit is back at 60 health.
            Assert.Equal(60f, Game.Units[0].health);
        }
    }

    [Fact]
    public void SpawnAndMerge_FillTheCapMarkOwnershipAndSaveTheField()
    {
        using var game = new Game();
        // The thirteenth click is one over the cap of 12. It adds no unit and plays OnDeniedClip.
        for (int i = 0; i < 13; i++)
        {
            game.Run("click SpawnButton");
        }
        Assert.Equal(12, Game.Units.Count);
        Assert.True(game.Played("OnDeniedClip"));
        Assert.Equal("12 / 12", UIManager.Instance.SupplyText.text);
        // Every spawned type has its CHR flag set to true, which the monster book reads as owned.
        Assert.All(Game.Units, u => Assert.True(ObscuredPrefs.GetBool("CHR" + (int)u.myType)));
        Assert.True(DictionaryManager.Instance.NewIcon.gameObject.activeSelf);

        // Picks the first type that has at least two units on the field. First throws if no type
        // repeats.
        List<Monster> pair = Game.Units.GroupBy(u => u.myType).First(g => g.Count() > 1).ToList();
        // A merge turns two units into the type six indices higher, as with 0 and 6 above.
        MobType merged = pair[0].myType + 6;
        game.Run("mix " + Game.Units.IndexOf(pair[0]) + " " + Game.Units.IndexOf(pair[1]));
        Assert.Equal(11, Game.Units.Count);
        // The two sources are removed and the merged unit is appended at the end of the list.
        Assert.Equal(merged, Game.Units.Last().myType);
        Assert.Equal("11 / 12", UIManager.Instance.SupplyText.text);
        Assert.True(ObscuredPrefs.GetBool("CHR" + (int)merged));

        List<MobType> field = Game.Units.Select(u => u.myType).ToList();
        // The field order is compared after the restart, so the saved field must keep both the
        // types and their order.
        game.Restart();
        Assert.Equal(field, Game.Units.Select(u => u.myType));
    }

    [Fact]
    public void Tutorial_ThreeSpawnsThenTheStepsAndTheEndIsSaved()
    {
        using var game = new Game(("CompleteTutorial", false));
        // The tutorial opens with time stopped and the potion skill hidden.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(SkillManager.Instance.SkillChecker[0].gameObject.activeSelf);
        game.Run("click SpawnButton");
        Assert.Equal("GOOD JOB! \n GET 2 MORE U-GA", TutorialManager.Instance.Tutohand_1_Text.text);
        game.Run("click SpawnButton");
        game.Run("click SpawnButton");
        Assert.Equal(TutorialSteps.STEP_2, TutorialManager.Instance.CurrentSteps);
        // The third spawn moves the tutorial to STEP_2 and restores normal time.
        Assert.Equal(1f, Time.timeScale);
        game.Run("click NextButton");
        game.Run("click NextButton");
        Assert.Equal(TutorialSteps.STEP_4, TutorialManager.Instance.CurrentSteps);
        game.Run("click NextButton");
        // The last Next press ends the tutorial and shows the first potion skill.
        Assert.True(SkillManager.Instance.SkillChecker[0].gameObject.activeSelf);
        game.Restart();
        Assert.True(TutorialManager.Instance.CompleteTutorial);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Dungeon_ABeatenBossRaisesThePetAndShowsTheResultGivingUpGoesHome()
    {
        // Type indices 18 to 20 are three +6 steps above the first grade. They are strong enough
        // to beat the boss of dungeon 0.
        using var game = new Game(("FieldMonsters", "18,19,20"));
        game.Run("click Columns0/JoinButton");
        // A win raises that dungeon's pet from level 0 to 1 and saves it under PET_Levels0.
        game.WaitUntil(() => DataManager.PET_Levels[0] == 1);
        Assert.Equal(1, ObscuredPrefs.GetInt("PET_Levels0"));
        DungeonManager dungeon = DungeonManager.Instance;
        Assert.True(dungeon.ResultPanel.gameObject.activeSelf);
        Assert.Equal("Lv.1   FIRE PET", dungeon.NameText.text);
        Assert.Equal("25%", dungeon.Up_DamageText.text);
        Assert.Equal("10sec", dungeon.Up_TimeText.text);
        // For a first level there is no lower level to compare with, so the down column shows
        // dashes.
        Assert.Equal("----", dungeon.Down_DamageText.text);
        game.Run("click ResultUIButton");
        game.WaitUntil(() => FightManager.Instance.currentFightMode == CurrentFightMode.NORMAL);

        // Dungeon 2 is given up once its fight has started. The pet level stays 0 and the result
        // panel stays hidden.
        game.Run("click Columns2/JoinButton");
        game.WaitUntil(() => FightManager.Instance.currentFightMode == CurrentFightMode.DUNGEON && FightManager.Instance.StartFight);
        game.Run("click Box_GiveUpButton");
        game.WaitUntil(() => FightManager.Instance.currentFightMode == CurrentFightMode.NORMAL);
        Assert.Equal(0, DataManager.PET_Levels[2]);
        Assert.False(dungeon.ResultPanel.gameObject.activeSelf);
    }

    [Fact]
    public void Pets_CastTheirSkillInAFight()
    {
        using var game = new Game(("FieldMonsters", "0,1,2"), ("PET_Levels0", 1));
        // Waits for the fire pet's effect object to appear, records enemy health, then waits until
        // the effect is gone.
        game.WaitUntil(() => Object.FindObjectsOfType<Pet_Atkall>().Length > 0);
        Dictionary<Boss, float> before = Game.Enemies.ToDictionary(e => e, e => e.health);
        game.WaitUntil(() => Object.FindObjectsOfType<Pet_Atkall>().Length == 0);
        // A quarter of the units' 30 damage hits every enemy, beside what the units deal.
        Assert.All(before, e => Assert.True(e.Key.health == 0f || e.Value - e.Key.health >= 7.5f));
        Assert.True(game.Played("SkillClips4"));
    }

    [Fact]
    public void Skills_EachGradeFromSixToTenCastsInAFightAndTheEffectsAreGoneAfter()
    {
        // The indices climb by 7: 30, 37, 44, 51, 58. This runs one unit of each grade from six to
        // ten. MaxStage 30 keeps the enemies alive long enough for the casts.
        using var game = new Game(("FieldMonsters", "30,37,44,51,58"), ("MaxStage", 30));
        var seen = new HashSet<string>();
        game.WaitUntil(() =>
        {
            // The skill list is sampled on every check, because effects come and go between
            // frames.
            seen.UnionWith(SkillManager.Instance.SkillsList.Select(t => t.GetComponent<SkillEffect>().GetType().Name));
            return seen.Count == 4 && game.Played("SkillClips11");
        });
        // The effect class names are compared after sorting.
        Assert.Equal(new[] { "Skill_BROWN_9", "Skill_P_10", "Skill_R_6", "Skill_Y_7" }, seen.OrderBy(s => s));
        game.WaitUntil(() => SkillManager.Instance.SkillsList.Count == 0);
        Assert.Empty(Object.FindObjectsOfType<SkillEffect>());
    }

    [Fact]
    public void PotionSkills_RefusedOutsideAFightAndWithoutPotionsAUseTakesOne()
    {
        using var game = new Game(("FieldMonsters", "0,1,2"), ("Potion", 1));
        // Before the fight starts the skill is refused and the potion is kept.
        game.Run("click SkillChecker0/SkillButton");
        Assert.Equal(1, DataManager.Potion);
        game.WaitUntil(() => FightManager.Instance.StartFight);
        game.Run("click SkillChecker0/SkillButton");
        Assert.Equal(0, DataManager.Potion);
        Assert.Equal("0", UIManager.Instance.PotionText.text);
        // After 1.3 s the skill has cleared every enemy of the first stage.
        game.Wait(1.3f);
        Assert.Empty(Game.Enemies);
        // With no potions left, the next skill button reports itself disabled instead of acting.
        Assert.Equal("SkillChecker1/SkillButton is disabled\n", Program.Run("click SkillChecker1/SkillButton"));
    }

    [Fact]
    public void Shrine_ARelicCostsFiftyMoreEachLevelAndWritesItsBonus()
    {
        using var game = new Game(("Diamonds", 200), ("FieldMonsters", "0"));
        // The first supply relic costs 50 (200 → 150) and raises the cap from 12 to 13. The next
        // level is priced at 100.
        game.Run("click DiaButtons0.btn");
        Assert.Equal(150, DataManager.Diamonds);
        Assert.Equal("1 / 13", UIManager.Instance.SupplyText.text);
        Assert.Equal("100", TotemManager.Instance.SUPPLY_Column.CostText.text);
        game.Run("click DiaButtons3.btn");
        Assert.Equal(100, DataManager.Diamonds);
        // One level of the first race's damage relic adds 0.2. The unit's 10 damage becomes 10 ×
        // 1.2 = 12.
        Assert.Equal(0.2f, Enums.RACE_DAMAGEBONUS[0]);
        Assert.Equal(12f, Game.Units[0].CurrentDamage);
        // The second supply level costs 100, which spends the last diamonds (100 → 0). Every relic
        // button is then disabled.
        game.Run("click DiaButtons0.btn");
        Assert.Equal(0, DataManager.Diamonds);
        Assert.Equal("DiaButtons1.btn is disabled\n", Program.Run("click DiaButtons1.btn"));
        game.Restart();
        // The two supply levels and one damage level survive the restart.
        Assert.Equal(2, DataManager.SupplyArtiLevel);
        Assert.Equal("Lv.1", TotemManager.Instance.RACE_DAMAGE_Column[0].LevelText.text);
    }

    [Fact]
    public void MonsterBook_ShowsOwnedIconsByTabAndTheNewMarker()
    {
        // Types 0 and 12 start owned, so the book counts 2 before the spawn.
        using var game = new Game(("CHR0", true), ("CHR12", true));
        DictionaryManager book = DictionaryManager.Instance;
        game.Run("click SpawnButton");
        int type = (int)Game.Units[0].myType;
        game.Run("click BookButton");
        Assert.True(book.DictionaryPanel.gameObject.activeSelf);
        Assert.False(book.NewIcon.gameObject.activeSelf);
        // If the spawn rolled type 0, it was already owned and the count stays 2. Any other type
        // makes it 3.
        Assert.Equal(type == 0 ? "2 / 60" : "3 / 60", book.SupplyText.text);
        Assert.Equal(new[] { Color.white, book.IconColorDisable, Color.white }, book.MobIcons.Take(3).Select(i => i.color));
        game.Run("click Toggles" + type);
        Assert.Equal(type, book.BoxScripts[0].myIndex);
        // The new marker on the tab shows only when the spawn added a type that was not owned
        // before.
        Assert.Equal(type != 0, book.RaceNewImages[0].gameObject.activeSelf);
        game.Run("click CloseButton");
        // Closing animates, so the panel is checked as hidden only after 1 s.
        game.Wait(1f);
        Assert.False(book.DictionaryPanel.gameObject.activeSelf);
    }

    [Fact]
    public void Sound_MutesToggleSilenceTheirSourceAndPersist()
    {
        using var game = new Game();
        game.Run("click EffectButton");
        game.Run("click MusicButton");
        game.Run("click SpawnButton");
        // With both muted, the spawn logs no sound line.
        Assert.DoesNotContain(game.Log, line => line.StartsWith("sound"));
        game.Restart();
        // Both mutes are read back after the restart.
        Assert.True(SoundManager.Instacne.SFXSource.mute);
        Assert.True(SoundManager.Instacne.BGMSource.mute);
        game.Run("click EffectButton");
        game.Run("click SpawnButton");
        Assert.Contains(game.Log, line => line.StartsWith("sound SpawnClips"));
    }

    [Fact]
    public void UI_EscapePausesTheCountersFlashAndTheButtonsFollowTheMoney()
    {
        // Starts at 900 gold. The first gold button's price is above 900 and at most 1000.
        using var game = new Game(("GOLD", 900));
        game.Run("key escape");
        Assert.True(UIManager.Instance.QuitPanel.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        game.Run("key escape");
        Assert.False(UIManager.Instance.QuitPanel.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Assert.False(UIManager.Instance.GoldButtons[0].btn.enabled);
        // A gain flashes the counter yellow and a spend flashes it red. After 0.5 s it returns to
        // white.
        DataManager.SetCoin(true, 100);
        Assert.Equal(Color.yellow, UIManager.Instance.CoinText.color);
        Assert.True(UIManager.Instance.GoldButtons[0].btn.enabled);
        DataManager.SetCoin(false, 1);
        Assert.Equal(Color.red, UIManager.Instance.CoinText.color);
        Assert.Equal("999", UIManager.Instance.CoinText.text);
        Assert.False(UIManager.Instance.GoldButtons[0].btn.enabled);
        game.Wait(0.5f);
        Assert.Equal(Color.white, UIManager.Instance.CoinText.color);

        game.Run("click PanelUpButton");
        game.Wait(0.1f);
        game.Run("click PanelDownButton");
        game.Wait(1f);
        // Raising and then lowering the panel leaves the lower box at a height of 1324 after the
        // animation.
        Assert.Equal(1324f, UIManager.Instance.DownBoxRect.sizeDelta.y);
    }

    [Fact]
    public void Rebirth_PaysSendsTheStagesBackAndRestartsTheFight()
    {
        using var game = new Game(("FieldMonsters", "0,1,2"), ("MaxStage", 3));
        // At MaxStage 3 a rebirth is shown as costing 30.
        Assert.Equal("30", RebirthManager.Instance.CostText.text);
        game.WaitUntil(() => FightManager.Instance.StartFight);
        game.Run("click RebirthButton");
        // Rebirth leaves 130 diamonds against the fresh-save 100. The saved MaxStage returns to 0,
        // so the cost drops to 0.
        Assert.Equal(130, DataManager.Diamonds);
        Assert.Equal(0, ObscuredPrefs.GetInt("MaxStage"));
        Assert.Equal("1", UIManager.Instance.IngameStageText.text);
        Assert.Equal("0", RebirthManager.Instance.CostText.text);
        game.WaitUntil(() => FightManager.Instance.StartFight);
        // The restarted fight is back at stage 0, where each enemy has 20 maximum health.
        Assert.All(Game.Enemies, e => Assert.Equal(20f, e.TempMaxHealth));
    }

    [Fact]
    public void RewardMob_TouchingItPaysAndHidesIt()
    {
        using var game = new Game();
        RewardActionManager.Instance.DoShowRewardMob();
        game.Run("click RewardMob");
        Assert.False(RewardActionManager.Instance.RewardMob.gameObject.activeSelf);
        // The reward is one of three against a fresh save: gold 0 → 1000, diamonds 100 → 110 or
        // potions 3 → 4.
        Assert.True(DataManager.GOLD == 1000 || DataManager.Diamonds == 110 || DataManager.Potion == 4);
        Assert.True(game.Played("OnRewardCompleteClip"));
    }

    [Fact]
    public void SmallBehaviours_ArrowFlipsBackgroundTurnsColoursShuffle()
    {
        using var game = new Game(("CompleteTutorial", false));
        Image arrow = Object.FindObjectsOfType<ArrowScript>()[0].GetComponent<Image>();
        Sprite first = arrow.sprite;
        game.Wait(0.1f);
        Assert.NotEqual(first, arrow.sprite);

        Transform background = FightManager.Instance.BackGrounds.First(b => b.gameObject.activeSelf);
        // The three tutorial spawns restore time from 0 to 1. Without them the background would
        // not turn during the Wait.
        game.Run("click SpawnButton");
        game.Run("click SpawnButton");
        game.Run("click SpawnButton");
        float z = background.eulerAngles.z;
        game.Wait(1f);
        // The active background turns 10 degrees in one second. The angle is compared to one
        // decimal place.
        Assert.Equal(z + 10f, background.eulerAngles.z, 1);

        RewardActionManager.Instance.DoShowRewardMob();
        Image flash = Object.FindObjectsOfType<ShuffleColor>()[0].GetComponent<Image>();
        // The flash image starts red and has turned yellow within 0.06 s.
        Assert.Equal(Color.red, flash.color);
        game.Wait(0.06f);
        Assert.Equal(Color.yellow, flash.color);
    }

    [Fact]
    public void Heads_FollowTheShareOfHealth()
    {
        using var game = new Game(("FieldMonsters", "0,1,2"));
        game.WaitUntil(() => FightManager.Instance.StartFight);
        // Two seconds into a fight, both heads have moved to the right, past x 4 and x 9.
        game.Wait(2f);
        Assert.True(FightManager.Instance.playerHeadObj.myTransform.position.x > 4f);
        Assert.True(FightManager.Instance.BossHeadObj.myTransform.position.x > 9f);
    }
}
