/*
 * Runs every unit, boss and pet skill effect as a scene-wide singleton that other code reaches
 * through Instance. Most skill methods take a caster, spawn a pooled effect prefab from one of the
 * Transform arrays at the world origin, and pass the caster to that prefab's DoAnimation. The rest
 * apply heals, buffs, stuns or aggro directly by walking MixManager's spawned monsters or
 * FightManager's boss list, using the caster's CurrentDamage and SkillContinuesTime. SkillsList
 * tracks live skill transforms so a rebirth can despawn them all at once. The CheckSkillsDelay
 * array gates the player's totem skills: they are re-checked at start and after each fight reset,
 * and hidden during the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Linq;
using EZ_Pooling;
using System;

public class SkillManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so callers must run after this component has woken; a second instance waking
    /// later would overwrite it.
    /// </summary>
    public static SkillManager Instance;
    /// <summary>
    /// The DO_ methods index this array by fixed position, from 0 for DO_A up to 19 for DO_ZZZ, so
    /// the inspector order must match and hold at least twenty prefabs.
    /// </summary>
    public Transform[] SkillObjects;
    /// <summary>
    /// Index 0 is spawned by BOSS_DO_ATTACKALL and index 1 by BOSS_DO_ATTACKTHREE.
    /// </summary>
    public Transform[] bossSkillObjects;
    /// <summary>
    /// Index 0 feeds BOSS_DUNGEON_ATTACKALL and index 1 feeds BOSS_DUNGEON_STURNALL.
    /// </summary>
    public Transform[] DungeonBoss_AttackAllObj;
    /// <summary>
    /// Index 0 is used by PetSkill_1 and index 1 by PetSkill_3.
    /// </summary>
    public Transform[] PetSkillObjects;

    /// <summary>
    /// One checker per totem skill; TotemSkills uses the caller's index directly, so the index must
    /// be in range.
    /// </summary>
    public CheckSkillsDelay[] SkillChecker;

    /// <summary>
    /// Filled through AddOnList and RemoveOnList without duplicates, and emptied by OnRebirth.
    /// </summary>
    public List<Transform> SkillsList = new List<Transform>();
    public Image SkillFlashImage;
    public Transform[] SkillTotemsObjects;

    private void Awake()
    {
        Instance = this;
        // Hides the flash image so it stays invisible until a flash is requested.
        SetSkillFlash(false);

        GameManager.OnResetFight += OnFightReset;
        GameManager.OnRebirth += OnRebirth;
    }

    void OnFightReset()
    {
        // Clears the two static buff flags shared by all checkers before re-evaluating them, so no
        // checker carries buff state over from the last fight.
        CheckSkillsDelay.AtkIsEnable = false;
        CheckSkillsDelay.SpdIsEnable = false;
        CheckAllCheckersCanUse();
    }

    void OnRebirth()
    {
        // Walks from the end so the indices still to visit stay valid even if despawning removes
        // an entry from this list; the Clear afterwards empties it either way.
        for (int i = SkillsList.Count - 1; i >= 0; i--)
        {
            GameManager.SetDespawn(SkillsList[i]);
        }
        SkillsList.Clear();
    }

    public void AddOnList(Transform tp)
    {
        // A transform already present is ignored, so each one appears at most once.
        if(!SkillsList.Contains(tp))
        {
            SkillsList.Add(tp);
        }
    }

    public void RemoveOnList(Transform tp)
    {
        // Removing a transform that is not in the list does nothing.
        if (SkillsList.Contains(tp))
        {
            SkillsList.Remove(tp);
        }
    }

    private void Start()
    {
        // Runs the first availability check when the scene starts; OnFightReset repeats it after
        // each reset.
        CheckAllCheckersCanUse();
    }
    public void CheckAllCheckersCanUse()
    {
        for (int i = 0; i < SkillChecker.Length; i++)
        {
            SkillChecker[i].CheckCanUse();
        }
    }

    public void DO_A(LivingEntity standardMob) // 6등급 일반 공격
    {
        // This follows the pattern of most DO_ methods: spawn the pooled prefab at the origin with
        // no rotation, then let its component run the skill for the caster. Each method uses its
        // own fixed slot index.
        Skill_R_6 skillObj = EZ_PoolManager.Spawn(SkillObjects[0], Vector3.zero, Quaternion.identity).GetComponent<Skill_R_6>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_B(LivingEntity standardMob) // 6등급 버프 속도
    {
        StartCoroutine(Delay_Do_B(standardMob));
    }
    IEnumerator Delay_Do_B(LivingEntity standardMob)
    {
        // The speed buff lands half a second after the call. It goes to every entry in the spawned
        // list, alive or not, for the caster's SkillContinuesTime.
        yield return new WaitForSeconds(0.5f);

        SoundManager.Instacne.DoSkillSound(7);
        ParticleManager.Instance.SpawnBuffSpdParticle(standardMob.myTransform.position);
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            MixManager.Instance.CurrentSpawnedMonster[i].GetBuffSpd(standardMob.SkillContinuesTime);
        }
    }
    public void DO_C(LivingEntity standardMob) // 6등급 중립 기절
    {
        Skill_G_6 skillObj = EZ_PoolManager.Spawn(SkillObjects[1], Vector3.zero, Quaternion.identity).GetComponent<Skill_G_6>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_D(LivingEntity standardMob) // 6등급 힐
    {
        ParticleManager.Instance.Skill_BR_6(standardMob.HitStandard.position);
        ParticleManager.Instance.SpawnSkill_BROWN_10_Poof(standardMob.HitStandard.position);
        SoundManager.Instacne.DoSkillSound(11);

        // The heal is 80 percent of the caster's damage, rounded; for example, CurrentDamage 125
        // gives 100. The same amount goes to each living monster.
        float healamount = Mathf.Round(standardMob.CurrentDamage * .8f);
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            if (!MixManager.Instance.CurrentSpawnedMonster[i].isAlive)
                continue;

            MixManager.Instance.CurrentSpawnedMonster[i].GetHeal(healamount);
        }
    }
    public void DO_E(LivingEntity standardMob) // 6등급 무한 추격
    {
        // Only the caster itself gets the effect, for its own SkillContinuesTime.
        standardMob.GetNolimit(standardMob.SkillContinuesTime);
    }
    public void DO_F(LivingEntity standardMob) // 6등급 보스 강스턴
    {
        StartCoroutine(DelayDo_F(standardMob));
    }
    IEnumerator DelayDo_F(LivingEntity standardMob)
    {
        // The visual starts at once, while the stun waits half a second.
        Skill_B_6 skillObj = EZ_PoolManager.Spawn(SkillObjects[2], Vector3.zero, Quaternion.identity).GetComponent<Skill_B_6>();
        skillObj.DoAnimation(standardMob);

        yield return new WaitForSeconds(.5f);

        // If the fight has ended during the wait, no stun is applied and no random boss is
        // requested.
        if (!FightManager.Instance.StartFight)
            yield break;

        SoundManager.Instacne.DoSkillSound(11);
        ParticleManager.Instance.Skill_B_6(standardMob.myTransform.position);
        // A single randomly chosen boss is stunned for the caster's SkillContinuesTime.
        LivingEntity randomMob = FightManager.Instance.GetRandomBoss();
        randomMob.GetSturn(standardMob.SkillContinuesTime);
    }
    public void DO_G(LivingEntity standardMob) // 7등급 버프 공격
    {
        Vector2 pos = standardMob.myTransform.position;
        ParticleManager.Instance.SpawnBuffAtkParticle(pos);
        SoundManager.Instacne.DoSkillSound(7);
        // Every spawned monster is buffed, with no isAlive check, for the caster's
        // SkillContinuesTime.
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            MixManager.Instance.CurrentSpawnedMonster[i].GetBuffAtk(standardMob.SkillContinuesTime);
        }
    }
    public void DO_H(LivingEntity standardMob) // 7등급 일반 기절
    {
        Skill_Y_7 skillObj = EZ_PoolManager.Spawn(SkillObjects[3], Vector3.zero, Quaternion.identity).GetComponent<Skill_Y_7>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_I(LivingEntity standardMob) // 7등급 중립 아머
    {
        Skill_G_7 skillObj = EZ_PoolManager.Spawn(SkillObjects[4], Vector3.zero, Quaternion.identity).GetComponent<Skill_G_7>();
        ParticleManager.Instance.SpawnChargeParticle_Green_7(standardMob.HitStandard.position);
        skillObj.DoAnimation(standardMob);
    }
    public void DO_J(LivingEntity standardMob) // 7등급 보스 어그로
    {
        ParticleManager.Instance.Skill_BROWN_8_Arrived(standardMob.HitStandard.position);
        SoundManager.Instacne.DoSkillSound(15);

        for (int i = 0; i < FightManager.Instance.bossMobList.Count; i++)
        {
            // Each boss in the list is turned toward the caster, with no isAlive check.
            FightManager.Instance.bossMobList[i].GetAggro(standardMob);
        }
    }
    public void DO_K(LivingEntity standardMob) // 8등급 일반 공격
    {
        Skill_R_8 skillObj = EZ_PoolManager.Spawn(SkillObjects[5], Vector3.zero, Quaternion.identity).GetComponent<Skill_R_8>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_L(LivingEntity standardMob) // 8등급 보스 공격
    {
        // Stores the chosen boss on the caster before using it, so the caster's previous targetMob
        // is overwritten.
        standardMob.targetMob = FightManager.Instance.GetRandomBoss();
        // The amount passed to GetThunderPoison is 2.3 times the caster's damage, rounded; for
        // example, 100 becomes 230.
        float amount = Mathf.Round(standardMob.CurrentDamage * 2.3f);
        standardMob.targetMob.GetThunderPoison(standardMob.SkillContinuesTime, amount);
        SoundManager.Instacne.DoSkillSound(13);
        ParticleManager.Instance.SpawnChargeParticle_Yellow_9(standardMob.HitStandard.position);
    }
    public void DO_M(LivingEntity standardMob) // 8등급 힐
    {
        ParticleManager.Instance.SpawnHealParticle(standardMob.myTransform.position);
        ParticleManager.Instance.OnHealFinished(standardMob.HitStandard.position);
        SoundManager.Instacne.DoSkillSound(11);
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            if (!MixManager.Instance.CurrentSpawnedMonster[i].isAlive)
                continue;

            // Heals each living monster by the caster's full CurrentDamage, unrounded, unlike the
            // 80 percent used in DO_D.
            MixManager.Instance.CurrentSpawnedMonster[i].GetHeal(standardMob.CurrentDamage);
        }
    }
    public void DO_N(LivingEntity standarMob) // 8등급 리스폰
    {
        ParticleManager.Instance.RespawnSpawnerParticle(standarMob.HitStandard.position);
        // Scans from the end, so the last dead monster in the list is the one revived. The break
        // limits this to a single revival, and if no monster is dead only the spawner particle
        // plays.
        for (int i = MixManager.Instance.CurrentSpawnedMonster.Count - 1; i >= 0; i--)
        {
            if (!MixManager.Instance.CurrentSpawnedMonster[i].isAlive)
            {
                MixManager.Instance.CurrentSpawnedMonster[i].Init(true); // 즉발 1마리만 부활
                SoundManager.Instacne.DoSkillSound(12);
                ParticleManager.Instance.SpawnRespawnParticle(MixManager.Instance.CurrentSpawnedMonster[i].myTransform.position);
                break;
            }
        }
    }
    public void DO_O(LivingEntity standardMob) // 8등급 무한 추격
    {
        Skill_P_8 skillObj = EZ_PoolManager.Spawn(SkillObjects[6],Vector3.zero, Quaternion.identity).GetComponent<Skill_P_8>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_P(LivingEntity standardMob) // 8등급 기절
    {
        Skill_B_8 skillObj = EZ_PoolManager.Spawn(SkillObjects[7], Vector3.zero, Quaternion.identity).GetComponent<Skill_B_8>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_Q(LivingEntity standardMob) // 9등급 일반 공격
    {
        Skill_R_9 skillObj = EZ_PoolManager.Spawn(SkillObjects[8], Vector3.zero, Quaternion.identity).GetComponent<Skill_R_9>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_R(LivingEntity standardMob) // 9등급 보스 공격
    {
        Skill_Y_9 skillObj = EZ_PoolManager.Spawn(SkillObjects[9], Vector3.zero, Quaternion.identity).GetComponent<Skill_Y_9>();
        ParticleManager.Instance.SpawnChargeParticle_Yellow_9(standardMob.HitStandard.position);
        skillObj.DoAnimation(standardMob);
    }
    public void DO_S(LivingEntity standardMob) // 9등급 방어력 감소
    {
        Skill_G_9 skillObj = EZ_PoolManager.Spawn(SkillObjects[10], Vector3.zero, Quaternion.identity).GetComponent<Skill_G_9>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_T(LivingEntity standardMob) // 9등급 힐
    {
        Skill_BROWN_9 skillObj = EZ_PoolManager.Spawn(SkillObjects[11], Vector3.zero, Quaternion.identity).GetComponent<Skill_BROWN_9>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_U(LivingEntity standardMob) // 9등급 중형 추격
    {
        Skill_P_9 skillObj = EZ_PoolManager.Spawn(SkillObjects[12], Vector3.zero, Quaternion.identity).GetComponent<Skill_P_9>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_V(LivingEntity standardMob) // 9등급 기절
    {
        Skill_B_9 skillObj = EZ_PoolManager.Spawn(SkillObjects[13], Vector3.zero, Quaternion.identity).GetComponent<Skill_B_9>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_W(LivingEntity standardMob) // 10등급 일반 공격_강공격
    {
        Skill_R_10 skillObj = EZ_PoolManager.Spawn(SkillObjects[14], Vector3.zero, Quaternion.identity).GetComponent<Skill_R_10>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_X(LivingEntity standardMob) // 10등급 보스 공격
    {
        Skill_Y_10 skillObj = EZ_PoolManager.Spawn(SkillObjects[15], Vector3.zero, Quaternion.identity).GetComponent<Skill_Y_10>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_Y(LivingEntity standardMob) // 10등급 버프 아머
    {
        Skill_G_10 skillObj = EZ_PoolManager.Spawn(SkillObjects[16], Vector3.zero, Quaternion.identity).GetComponent<Skill_G_10>();
        ParticleManager.Instance.SpawnChargeParticle_Green_10(standardMob.HitStandard.position);
        SoundManager.Instacne.DoSkillSound(12);
        skillObj.DoAnimation(standardMob);
    }
    public void DO_Z(LivingEntity standardMob) // 10등급 힐
    {
        Skill_BROWN_10 skillObj = EZ_PoolManager.Spawn(SkillObjects[17], Vector3.zero, Quaternion.identity).GetComponent<Skill_BROWN_10>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_ZZ(LivingEntity standardMob) // 10등급 중형 추격
    {
        Skill_P_10 skillObj = EZ_PoolManager.Spawn(SkillObjects[18], Vector3.zero, Quaternion.identity).GetComponent<Skill_P_10>();
        skillObj.DoAnimation(standardMob);
    }
    public void DO_ZZZ(LivingEntity standardMob) // 10등급 기절
    {
        Skill_B_10 skillObj = EZ_PoolManager.Spawn(SkillObjects[19], Vector3.zero, Quaternion.identity).GetComponent<Skill_B_10>();
        skillObj.DoAnimation(standardMob);
    }

    /// <summary>
    /// Damage comes from the caster's SkillDamage rather than CurrentDamage; the third argument is
    /// always the constant 2.
    /// </summary>
    public void AttackTarget(LivingEntity standardMob,LivingEntity targetMob)
    {
        targetMob.TakeDamage(standardMob,standardMob.SkillDamage, 2);
    }

    public void BOSS_DO_AGGRO(LivingEntity standardMob)
    {
        ParticleManager.Instance.SpawnBossDoAggro(standardMob.HitStandard.position);
        // Every spawned monster, alive or not, is pointed at the boss.
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            MixManager.Instance.CurrentSpawnedMonster[i].GetAggro(standardMob);
        }
    }

    public void BOSS_DO_HEAL(LivingEntity standardMob)
    {
        ParticleManager.Instance.Particle_BossOnHeal(standardMob.HitStandard.position);
        Vector2 pos = standardMob.myTransform.position;
        ParticleManager.Instance.SpawnBossHealParticle(pos);
        SoundManager.Instacne.DoSkillSound(11);

        // One amount taken from the caster is shared by all living bosses; for example,
        // CurrentDamage 250 gives 125 each.
        float healamount = Mathf.Round(standardMob.CurrentDamage * 0.5f);

        for (int i = 0; i < FightManager.Instance.bossMobList.Count; i++)
        {
            if (!FightManager.Instance.bossMobList[i].isAlive)
                continue;
            FightManager.Instance.bossMobList[i].GetHeal(healamount);
        }
    }

    public void BOSS_DO_STURN(LivingEntity standardMob)
    {
        StartCoroutine(DoBossSturn(standardMob));
    }
    IEnumerator DoBossSturn(LivingEntity standardMob)
    {
        // The stun fires 0.75 seconds later and is cancelled if the casting boss has died in the
        // meantime.
        yield return new WaitForSeconds(.75f);
        if (!standardMob.isAlive)
            yield break;

        ParticleManager.Instance.Skill_B_6(standardMob.myTransform.position);
        for (int i = MixManager.Instance.CurrentSpawnedMonster.Count-1; i >=0; i--)
        {
            // Monsters with PassiveType.A are skipped and logged instead of stunned; all others
            // are stunned for the boss's SkillContinuesTime.
            if (MixManager.Instance.CurrentSpawnedMonster[i].myPassiveType.Equals(PassiveType.A))
            {
                Debug.Log("Immuned");
                continue;
            }
            MixManager.Instance.CurrentSpawnedMonster[i].GetSturn(standardMob.SkillContinuesTime);
        }
    }

    public void BOSS_DO_ATTACKALL(LivingEntity standardMob)
    {
        Boss_Skill_Atkall skillObj = EZ_PoolManager.Spawn(bossSkillObjects[0], Vector3.zero, Quaternion.identity).GetComponent<Boss_Skill_Atkall>();
        skillObj.DoAnimation(standardMob);
    }
    public void BOSS_DO_ATTACKTHREE(LivingEntity standardMob)
    {
        // Spawns three separate pooled instances, each started with the same boss.
        for (int i = 0; i < 3; i++)
        {
            Boss_Skill_AttackOne skillObj = EZ_PoolManager.Spawn(bossSkillObjects[1], Vector3.zero, Quaternion.identity).GetComponent<Boss_Skill_AttackOne>();
            skillObj.DoAnimation(standardMob);
        }
    }

    //던전 보스
    public void BOSS_DUNGEON_ATTACKALL(LivingEntity standardMob)
    {
        Boss_Dungeon_Atkall skillObj = EZ_PoolManager.Spawn(DungeonBoss_AttackAllObj[0], Vector3.zero, Quaternion.identity).GetComponent<Boss_Dungeon_Atkall>();
        skillObj.DoAnimation(standardMob);
    }
    public void BOSS_DUNGEON_HEAL(LivingEntity standardMob)
    {
        ParticleManager.Instance.Particle_BossOnHealYellow(standardMob.HitStandard.position);
        Vector2 pos = standardMob.myTransform.position;
        ParticleManager.Instance.SpawnBossHealParticle(pos);
        ParticleManager.Instance.SpawnChargeParticle_Yellow_9(standardMob.myTransform.position);
        SoundManager.Instacne.DoSkillSound(11);

        for (int i = 0; i < FightManager.Instance.bossMobList.Count; i++)
        {
            if (!FightManager.Instance.bossMobList[i].isAlive)
                continue;
            // Unlike BOSS_DO_HEAL, each living boss heals by half of its own CurrentDamage,
            // unrounded; for example, 250 gives 125 and 301 gives 150.5.
            float healamount = FightManager.Instance.bossMobList[i].CurrentDamage * 0.5f;
            FightManager.Instance.bossMobList[i].GetHeal(healamount);
        }
    }
    public void BOSS_DUNGEON_STURNALL(LivingEntity standardMob)
    {
        Boss_Dungeon_StunAll skillObj = EZ_PoolManager.Spawn(DungeonBoss_AttackAllObj[1], Vector3.zero, Quaternion.identity).GetComponent<Boss_Dungeon_StunAll>();
        skillObj.DoAnimation(standardMob);
    }

    public void SetSkillFlash(bool tru)
    {
        if (tru)
        {
            // do skill flashes
            SkillFlashImage.DOKill();
            SkillFlashImage.color = Color.white;
            SkillFlashImage.enabled = true;
            // Fades alpha from opaque to zero over 0.3 seconds. Both completion and being killed
            // call SetSkillFlash(false), so the image ends up disabled either way.
            SkillFlashImage.DOFade(0f, .3f).SetEase(Ease.OutBounce).OnComplete(() => { SetSkillFlash(false); }).OnKill(() => { SetSkillFlash(false); });
        }
        else
        {
            SkillFlashImage.enabled = false;
        }
        
    }



    public void TotemSkills(int index)
    {
        // Use is refused silently before the tutorial is complete or outside a fight; only the
        // missing-potion case gives feedback.
        if (!TutorialManager.Instance.CompleteTutorial)
            return;

        if (!FightManager.Instance.StartFight)
            return;

        // check if you have potion

        if(DataManager.Potion < 1)
        {
            UIManager.Instance.PotionDenied();
            Debug.Log("No Potion");
            return;
        }

        // SetPotion runs only after all checks pass. It comes before the UI plays the skill and
        // before the checker at index records the use.
        DataManager.SetPotion(false, 1);

        UIManager.Instance.DoUserSkill(index);
        SkillChecker[index].OnUsed();
    }

    
    //튜토리얼 스킬 관리
    public void OnStartTutorial()
    {
        // Hides every checker's GameObject during the tutorial; OnCompleteTutorial reactivates
        // them all.
        for (int i = 0; i < SkillChecker.Length; i++)
        {
            SkillChecker[i].gameObject.SetActive(false);
        }

    }

    public void OnCompleteTutorial()
    {
        for (int i = 0; i < SkillChecker.Length; i++)
        {
            SkillChecker[i].gameObject.SetActive(true);
        }
    }

    public void PetSkill_1(float percentage)
    {
        SoundManager.Instacne.DoSkillSound(4);
        // Sums CurrentDamage over every spawned monster, alive or not, then scales it. For
        // example, 100, 200 and 300 with percentage 0.1 give 60 for the pet attack.
        float totalatks = 0;
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            totalatks += MixManager.Instance.CurrentSpawnedMonster[i].CurrentDamage;
        }
        totalatks = totalatks * percentage;
        Pet_Atkall skillObj = EZ_PoolManager.Spawn(PetSkillObjects[0], Vector3.zero, Quaternion.identity).GetComponent<Pet_Atkall>();
        skillObj.DoAnimation(totalatks);
    }

    public void PetSkill_2(float percentage)
    {
        SoundManager.Instacne.DoSkillSound(11);
        // The effects play at the player head object, not at a monster.
        Vector3 pos = FightManager.Instance.playerHeadObj.myTransform.position;
        ParticleManager.Instance.SpawnHealParticle(pos);
        ParticleManager.Instance.Particle_BossOnHealYellow(pos);

        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            Monster caster = MixManager.Instance.CurrentSpawnedMonster[i];
            if (!caster.isAlive)
                continue;
            // Each living monster heals by its own TempMaxHealth times percentage; for example,
            // 1000 at 0.2 gives 200.
            caster.GetHeal(caster.TempMaxHealth * percentage);
        }
    }

    public void PetSkill_3(float sturnTime)
    {
        Pet_StunAll skillObj = EZ_PoolManager.Spawn(PetSkillObjects[1], Vector3.zero, Quaternion.identity).GetComponent<Pet_StunAll>();
        // The stun time is handed to the pooled effect rather than applied here.
        skillObj.DoAnimation(sturnTime);
    }



}
