// The start's scene, built in code the way the Unity editor's scene would hold it: every manager on
// its own object, the prefabs (units, enemies, skill effects, particles, the coin) under an inactive
// holder, the cross references the inspector would set, and each Button's onClick wired to its
// handler. Fill makes the plain UI references and blank sprites and clips, naming each object after
// its field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Transform of the inactive "Prefabs" holder; every prefab is parented here, so it is inactive
    /// in the hierarchy and FindObjectsOfType, as Program uses it, does not return it.
    /// </summary>
    static Transform prefabs;

    /// <summary>Array sizes that the code indexes; every other array holds six, one a colour.</summary>
    static readonly Dictionary<string, int> Sizes = new Dictionary<string, int>
    {
        { "GoldButtons", 7 }, { "DiaButtons", 17 }, { "userSkillsBox", 4 }, { "MobIcons", 10 }, { "BoxScripts", 10 },
        { "RaceNewImages", 10 }, { "SkillClips", 16 }, { "BackGrounds", 3 },
    };

    /// <summary>Builds the scene with its saved values in prefsFile, and loads it.</summary>
    public static void Build(string prefsFile)
    {
        Engine.ReloadDomain(typeof(GameManager).Assembly);
        // Set before the DataManager is added below, since its Awake reads every saved value
        // through ObscuredPrefs.
        ObscuredPrefs.FilePath = prefsFile;
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        var holder = new GameObject("Prefabs");
        // Deactivated before anything is parented to it, so each prefab is inactive in the
        // hierarchy from the moment it moves under the holder.
        holder.SetActive(false);
        prefabs = holder.transform;

        // Made in the order their Start must run: the relic prices before the buttons that show them.
        Manager<DataManager>();
        SoundManager sound = Manager<SoundManager>();
        Manager<FacebookManager>();
        TotemManager totem = Manager<TotemManager>();
        Manager<UpgradeManager>();
        InappManager inapp = Manager<InappManager>();
        UIManager ui = Manager<UIManager>();
        MixManager mix = Manager<MixManager>();
        FightManager fight = Manager<FightManager>();
        DungeonManager dungeon = Manager<DungeonManager>();
        SkillManager skill = Manager<SkillManager>();
        TutorialManager tutorial = Manager<TutorialManager>();
        DictionaryManager book = Manager<DictionaryManager>();
        RebirthManager rebirth = Manager<RebirthManager>();
        RewardActionManager reward = Manager<RewardActionManager>();
        CoinAnimationManager coins = Manager<CoinAnimationManager>();
        ParticleManager particles = Manager<ParticleManager>();

        // Prefabs.
        mix.MonsterObjs = Enumerable.Range(0, 60).Select(type => Entity<Monster>(((MobType)type).ToString(), m =>
        {
            // One prefab per MobType value 0 to 59, named after the value; even values are Melee
            // and odd ones Range, so type 7 attacks at range, and each type from LEVEL_S_1 on gets
            // PassiveType.A, which Boss_Dungeon_StunAll does not stun.
            m.myType = (MobType)type;
            m.myAttackType = (AttackType)(type % 2);
            m.myPassiveType = type >= (int)MobType.LEVEL_S_1 ? PassiveType.A : PassiveType.NONE;
        })).ToArray();
        // SkillIndex -1 matches no case in Boss.DoSkill, so normal enemies cast nothing.
        fight.NormalEnemyObjs = new[] { Enemy("Enemy", AttackType.Melee, -1), Enemy("EnemyArcher", AttackType.Range, -1) };
        // Each boss tier gets five prefabs with skill indexes 0 to 4; "Boss3", for one, is a
        // ranged enemy casting BOSS_DO_ATTACKALL.
        fight.MiddleBossObjs = Bosses("MiddleBoss");
        fight.BossObjs = Bosses("Boss");
        fight.BigBossObjs = Bosses("BigBoss");
        // Indexes 5, 6 and 7: DungeonBoss0 casts BOSS_DUNGEON_ATTACKALL, DungeonBoss1
        // BOSS_DUNGEON_HEAL, DungeonBoss2 BOSS_DUNGEON_STURNALL, all of them melee.
        fight.DungeonBossObjs = Enumerable.Range(0, 3).Select(i => Enemy("DungeonBoss" + i, AttackType.Melee, 5 + i)).ToArray();
        // Twenty skill prefabs, each named after its class and carrying that component, in the
        // listed order.
        skill.SkillObjects = Prefabs(typeof(Skill_R_6), typeof(Skill_G_6), typeof(Skill_B_6), typeof(Skill_Y_7), typeof(Skill_G_7),
            typeof(Skill_R_8), typeof(Skill_P_8), typeof(Skill_B_8), typeof(Skill_R_9), typeof(Skill_Y_9), typeof(Skill_G_9),
            typeof(Skill_BROWN_9), typeof(Skill_P_9), typeof(Skill_B_9), typeof(Skill_R_10), typeof(Skill_Y_10), typeof(Skill_G_10),
            typeof(Skill_BROWN_10), typeof(Skill_P_10), typeof(Skill_B_10));
        skill.bossSkillObjects = Prefabs(typeof(Boss_Skill_Atkall), typeof(Boss_Skill_AttackOne));
        skill.DungeonBoss_AttackAllObj = Prefabs(typeof(Boss_Dungeon_Atkall), typeof(Boss_Dungeon_StunAll));
        skill.PetSkillObjects = Prefabs(typeof(Pet_Atkall), typeof(Pet_StunAll));
        // A RectTransform prefab, the same kind of object as the CoinText target it flies to.
        coins.CoinPrefab = Prefab("Coin", typeof(RectTransform));
        // Every public Transform field of ParticleManager gets a prefab named after the field;
        // OnUsedTotem is an array, so this type test leaves it to the next line.
        foreach (FieldInfo field in typeof(ParticleManager).GetFields().Where(f => f.FieldType == typeof(Transform)))
        {
            field.SetValue(particles, Prefab(field.Name));
        }
        particles.OnUsedTotem = new[] { Prefab("OnUsedTotem0"), Prefab("OnUsedTotem1") };

        // The field: heads, backgrounds and the camera the panel moves.
        fight.playerHeadObj = Child<PlayerHead>(fight.transform, "PlayerHead");
        // At x 3.5 against the enemy head's 9, the player head sits to the left.
        fight.playerHeadObj.transform.position = new Vector3(3.5f, 0.3f, 0f);
        fight.BossHeadObj = Child<EnemyHead>(fight.transform, "EnemyHead");
        fight.BossHeadObj.transform.position = new Vector3(9f, 0.3f, 0f);
        // Three colours for the three backgrounds made next; both are set before Fill runs, and
        // Fill skips fields that already hold a value, so the BackGrounds entry in Sizes does not
        // replace them.
        fight.BackGroundColors = new[] { new Color(0.5f, 0.8f, 1f), new Color(1f, 0.8f, 0.5f), new Color(0.6f, 1f, 0.6f) };
        fight.BackGrounds = Enumerable.Range(0, 3).Select(i =>
        {
            var background = Child<BackGroundAutoRotate>(fight.transform, "BackGrounds" + i);
            background.RotSpeed = 10f;
            background.MaxZ = 340f;
            return background.transform;
        }).ToArray();
        ui.mainCamera = camera.transform;
        // One object is both the coins' flight target and ui.CoinText, so coins land on the
        // counter their gold goes to.
        coins.CoinTarget = Child<Text>(ui.transform, "CoinText").transform;
        ui.CoinText = coins.CoinTarget.GetComponent<Text>();
        // The relics sit under the TotemManager object, which Fill later fills as well.
        totem.goldTotem = Child<GoldTotem>(totem.transform, "goldTotem");
        totem.diaTotem = Child<DiaTotem>(totem.transform, "diaTotem");

        // Words the designer typed into the inspector.
        string[] petNames = { "FIRE PET", "HEAL PET", "THUNDER PET" };
        string[] petInfos = { "Hits every enemy", "Heals every unit", "Stuns every enemy" };
        // Column i gets pet name and info i, the same index its join button passes to
        // DoJoinDungeon and that PetArray turns into a PetType.
        dungeon.Columns = Enumerable.Range(0, 3).Select(i =>
        {
            var column = Child<DungeonColumn>(dungeon.transform, "Columns" + i);
            column.myName = petNames[i];
            column.myInfo = petInfos[i];
            return column;
        }).ToArray();
        dungeon.Type_1RandomSpeechText = new[] { "You will burn!" };
        dungeon.Type_2RandomSpeechText = new[] { "I heal faster than you hit." };
        dungeon.Type_3RandomSpeechText = new[] { "Can you move?" };
        dungeon.PetArray = Enumerable.Range(0, 3).Select(i =>
        {
            var pet = Child<DungeonPet>(dungeon.transform, "PetArray" + i);
            pet.myPetType = (PetType)i;
            return pet;
        }).ToArray();
        // Checker i gets UserSkillType i, and its button below calls TotemSkills with the same i,
        // so each checker stays paired with the skill it guards.
        skill.SkillChecker = Enumerable.Range(0, 4).Select(i =>
        {
            var checker = Child<CheckSkillsDelay>(skill.transform, "SkillChecker" + i);
            checker.SkillType = (UserSkillType)i;
            return checker;
        }).ToArray();

        // Runs after the explicit assignments above, which survive because Fill skips non-null
        // fields; the six managers left out of this list get nothing filled.
        foreach (MonoBehaviour manager in new MonoBehaviour[] { sound, totem, ui, fight, dungeon, skill, tutorial, book, rebirth, reward, mix })
        {
            Fill(manager);
        }

        // What opens and closes with its panel.
        Under(book.DictionaryPanel, book.transform.Cast<Transform>().Where(t => t != book.DictionaryPanel && t != book.NewIcon.transform));
        Under(tutorial.Tutorial_1_Panel, tutorial.Tutohand_1_Text.transform);
        Under(dungeon.ResultPanel, dungeon.LevelText.transform, dungeon.InfoText.transform, dungeon.NameText.transform, dungeon.UIBox,
            dungeon.Up_DamageText.transform, dungeon.Up_TimeText.transform, dungeon.Down_DamageText.transform, dungeon.Down_TimeText.transform,
            dungeon.ResultUIButton.transform);
        // Hidden after the parts are moved, so the result texts, box and button hide with the
        // panel, and click cannot find ResultUIButton or the quit panel's buttons until the panel
        // is active again.
        dungeon.ResultPanel.gameObject.SetActive(false);
        ui.QuitPanel.gameObject.SetActive(false);
        // The arrow is made as a plain Image, which Make does not fill, so the ArrowScript added
        // to it is filled here.
        Fill(Child<Image>(tutorial.Tutorial_1_Panel, "Arrow").gameObject.AddComponent<ArrowScript>());
        Child<Image>(reward.RewardMob, "RewardMobFlash").gameObject.AddComponent<ShuffleColor>().ColorBox = new[] { Color.red, Color.yellow, Color.green };

        // Buttons, wired as the inspector would.
        for (int i = 0; i < 17; i++)
        {
            // A for loop variable is shared by all iterations, so each closure takes its own copy;
            // capturing i directly would make every handler see 17.
            int index = i;
            // Buttons 0 to 2 buy the supply, gold and diamond relics, 3 to 8 race damage 0 to 5, 9
            // to 14 race health 0 to 5, and 15 and 16 the two packages; index 11 calls
            // OnPurchaseRaceHp(2). The cast gives the last conditional a delegate type, which two
            // bare method groups lack.
            UnityAction buy = index < 3 ? new UnityAction[] { totem.OnPurchaseSupplyArtifact, totem.OnPurchaseGoldArtifact, totem.OnPurchaseDiaArtifact }[index]
                : index < 9 ? () => totem.OnPurchaseRaceDamage(index - 3)
                : index < 15 ? () => totem.OnPurchaseRaceHp(index - 9)
                : index == 15 ? (UnityAction)inapp.PurchasePackage_2 : inapp.PurchasePackage_3;
            // DiaButtons holds 17 entries because of its Sizes value, and each entry's btn was
            // made by Fill.
            ui.DiaButtons[i].btn.onClick.AddListener(buy);
        }
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            dungeon.Columns[i].JoinButton.onClick.AddListener(() => ui.DoJoinDungeon(index));
        }
        for (int i = 0; i < 4; i++)
        {
            int index = i;
            skill.SkillChecker[i].SkillButton.onClick.AddListener(() => skill.TotemSkills(index));
        }
        for (int i = 0; i < book.Toggles.Length; i++)
        {
            int index = i;
            // Each toggle gets a Button added so that click can reach it; the index is copied for
            // the same reason as above.
            book.Toggles[i].gameObject.AddComponent<Button>().onClick.AddListener(() => book.OnToggleChange(index));
        }
        book.CloseButton.onClick.AddListener(book.SetDisable);
        dungeon.Box_GiveUpButton.onClick.AddListener(dungeon.DoGiveUp);
        dungeon.ResultUIButton.onClick.AddListener(dungeon.BackHome);
        reward.RewardMob.gameObject.AddComponent<Button>().onClick.AddListener(reward.OnTouchRewardMob);
        Wire(ui.transform, "SpawnButton", mix.Spawn);
        Wire(ui.transform, "BookButton", book.SetEnable);
        Wire(ui.transform, "MusicButton", sound.SetBGMMute);
        Wire(ui.transform, "EffectButton", sound.SetMute);
        // Listeners run in the order given, so the panel moves before the toggle sound plays.
        Wire(ui.transform, "PanelUpButton", ui.DoPanelUp, sound.UI_DownToggle);
        Wire(ui.transform, "PanelDownButton", ui.DoPanelDown, sound.UI_DownToggle);
        Wire(ui.transform, "ShrineButton", totem.OnSetActive);
        Wire(ui.transform, "RebirthButton", rebirth.DoRebirth);
        // Made under the hidden QuitPanel, so these two buttons can be clicked only while that
        // panel is active.
        Wire(ui.QuitPanel, "QuitButton", ui.DoQuit);
        Wire(ui.QuitPanel, "CancelButton", () => ui.SetQuitPanel(false));
        // Three buttons share the name NextButton, each under its own tutorial panel.
        Wire(tutorial.Tutorial_2_Panel, "NextButton", () => tutorial.DoTutorial(2));
        Wire(tutorial.Tutorial_3_Panel, "NextButton", () => tutorial.DoTutorial(3));
        Wire(tutorial.Tutorial_4_Panel, "NextButton", tutorial.OnCompleteTutorial);

        // Called last, once every reference and listener is in place.
        Engine.Load();
    }

    static T Manager<T>() where T : Component
    {
        // A root object named after the manager type, e.g. "FightManager".
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    static T Child<T>(Transform parent, string name) where T : Component
    {
        // Goes through Make, so a game script is filled in turn and every child object has a
        // RectTransform.
        return (T)Make(typeof(T), name, parent);
    }

    static void Wire(Transform parent, string name, params UnityAction[] handlers)
    {
        Button button = Child<Button>(parent, name);
        foreach (UnityAction handler in handlers)
        {
            button.onClick.AddListener(handler);
        }
    }

    static void Under(Transform panel, params Transform[] parts)
    {
        // The cast picks the IEnumerable overload; passing the array uncast would bind to this
        // params overload again and recurse forever.
        Under(panel, (IEnumerable<Transform>)parts);
    }

    static void Under(Transform panel, IEnumerable<Transform> parts)
    {
        // Copied first because, when the parts are a transform's children, reparenting them
        // changes the child list being enumerated.
        foreach (Transform part in parts.ToList())
        {
            part.parent = panel;
        }
    }

    static Transform Prefab(string name, params Type[] components)
    {
        // Created with the given components, then moved under the inactive holder.
        var o = new GameObject(name, components);
        o.transform.parent = prefabs;
        return o.transform;
    }

    static Transform[] Prefabs(params Type[] types)
    {
        return types.Select(t => Prefab(t.Name, t)).ToArray();
    }

    /// <summary>A fighter's prefab, with the point where hits land half a unit above its feet.</summary>
    static Transform Entity<T>(string name, Action<T> set) where T : LivingEntity
    {
        Transform prefab = Prefab(name, typeof(T));
        T entity = prefab.GetComponent<T>();
        // A new child named "HitStandard", positioned after parenting so its world position is the
        // prefab's own plus half a unit up.
        entity.HitStandard = new GameObject("HitStandard").transform;
        entity.HitStandard.parent = prefab;
        entity.HitStandard.position = prefab.position + new Vector3(0f, 0.5f, 0f);
        set(entity);
        return prefab;
    }

    static Transform Enemy(string name, AttackType attackType, int skillIndex)
    {
        return Entity<Boss>(name, b =>
        {
            b.myAttackType = attackType;
            b.SkillIndex = skillIndex;
        });
    }

    /// <summary>One prefab a boss skill: aggro, heal, stun, attack all, attack three.</summary>
    static Transform[] Bosses(string name)
    {
        // Index i sets both the skill and, through i % 2, the attack type: i = 3 gives a ranged
        // boss casting skill 3.
        return Enumerable.Range(0, 5).Select(i => Enemy(name + i, (AttackType)(i % 2), i)).ToArray();
    }

    /// <summary>
    /// Gives every empty reference of the component an object named after its field, under the
    /// component's object; arrays get Sizes (else six) of them, and game scripts made this way are
    /// filled in turn.
    /// </summary>
    static void Fill(object owner, Transform parent = null, string prefix = "")
    {
        // A component owner defaults to its own object; a plain serializable owner has no
        // transform and comes from Make with its parent passed in.
        parent = parent ?? ((Component)owner).transform;
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Fields already set, marked HideInInspector or named myTransform are left alone.
            if (field.GetValue(owner) != null || field.IsDefined(typeof(HideInInspector)) || field.Name == "myTransform")
                continue;
            if (type.IsArray && Fillable(type.GetElementType()))
            {
                // Sizes is checked first, then 10 for a name starting "Mobs_", else 6; DiaButtons
                // gets 17 elements named "DiaButtons0" to "DiaButtons16".
                int size = Sizes.TryGetValue(field.Name, out int n) ? n : field.Name.StartsWith("Mobs_") ? 10 : 6;
                Array array = Array.CreateInstance(type.GetElementType(), size);
                for (int i = 0; i < size; i++)
                {
                    // The prefix keeps nested names traceable: the btn inside DiaButtons3 is named
                    // "DiaButtons3.btn".
                    array.SetValue(Make(type.GetElementType(), prefix + field.Name + i, parent), i);
                }
                field.SetValue(owner, array);
            }
            else if (Fillable(type))
            {
                field.SetValue(owner, Make(type, prefix + field.Name, parent));
            }
        }
    }

    static bool Fillable(Type type)
    {
        // Strings, generic types such as lists, abstract types and value types other than Color
        // fail this test and stay at their default.
        return type == typeof(Color) || type == typeof(Sprite) || type == typeof(AudioClip)
            || type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type != typeof(string) && !type.IsGenericType
            || typeof(Component).IsAssignableFrom(type) && !type.IsAbstract;
    }

    static object Make(Type type, string name, Transform parent)
    {
        // Colour fields become white.
        if (type == typeof(Color))
            return Color.white;
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            // Blank assets, each named after its field.
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        if (!typeof(Component).IsAssignableFrom(type))
        {
            // Filled with the owner's parent and its own name plus ".", so its objects sit beside
            // the owner's rather than under a new object.
            object part = Activator.CreateInstance(type);
            Fill(part, parent, name + ".");
            return part;
        }
        // Each component gets its own object with a RectTransform, under the given parent.
        var o = new GameObject(name, typeof(RectTransform));
        o.transform.parent = parent;
        // Transform or RectTransform fields take the new object's transform rather than a new
        // component.
        if (typeof(Transform).IsAssignableFrom(type))
            return o.transform;
        Component component = o.AddComponent(type == typeof(Graphic) ? typeof(Image) : type);
        // Only the game's own scripts are filled in turn; UnityEngine components such as Text or
        // Button keep their defaults.
        if (component.GetType().Assembly == typeof(GameManager).Assembly)
            Fill(component);
        return component;
    }
}
