/*
 * Spawns pooled effect prefabs at a given position and sends each back to the pool LifeTime
 * seconds later. Every public method hands one prefab field to Spawn, which starts a DespawnLater
 * coroutine on this component for that effect. The coroutine waits and then despawns the effect
 * through GameManager.SetDespawn. Callers reach it through Instance, so this object's Awake has to
 * run before any of them call it.
 */
using System.Collections;
using EZ_Pooling;
using UnityEngine;

/// <summary>
/// Spawns the pooled particle effects of skills, totems and heals, each despawned after LifeTime.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if there is more than one ParticleManager, the last one to wake is the one
    /// every caller uses.
    /// </summary>
    public static ParticleManager Instance;

    /// <summary>
    /// Seconds an effect shows before it goes back to the pool.
    /// </summary>
    public float LifeTime = 1f;

    /// <summary>
    /// Two prefabs, indexed by Particle_OnUsedTotem's index.
    /// </summary>
    public Transform[] OnUsedTotem;
    public Transform SkillP_8_Poof;
    public Transform BuffSpdParticle;
    public Transform Skill_BR_6_Effect;
    public Transform Skill_BROWN_10_Poof;
    public Transform Skill_B_6_Effect;
    public Transform BuffAtkParticle;
    public Transform ChargeParticle_Green_7;
    public Transform Skill_BROWN_8_ArrivedEffect;
    public Transform ChargeParticle_Yellow_9;
    public Transform HealParticle;
    public Transform HealFinishedEffect;
    public Transform RespawnSpawnerEffect;
    public Transform RespawnParticle;
    public Transform ChargeParticle_Green_10;
    public Transform BossDoAggroEffect;
    public Transform BossOnHealEffect;
    public Transform BossHealParticle;
    public Transform BossOnHealYellowEffect;

    private void Awake()
    {
        Instance = this;
    }

    public void Particle_OnUsedTotem(Vector3 pos, int index) { Spawn(OnUsedTotem[index], pos); }
    public void SpawnSkillP_8_Poof(Vector3 pos) { Spawn(SkillP_8_Poof, pos); }
    public void SpawnBuffSpdParticle(Vector3 pos) { Spawn(BuffSpdParticle, pos); }
    public void Skill_BR_6(Vector3 pos) { Spawn(Skill_BR_6_Effect, pos); }
    public void SpawnSkill_BROWN_10_Poof(Vector3 pos) { Spawn(Skill_BROWN_10_Poof, pos); }
    public void Skill_B_6(Vector3 pos) { Spawn(Skill_B_6_Effect, pos); }
    public void SpawnBuffAtkParticle(Vector3 pos) { Spawn(BuffAtkParticle, pos); }
    public void SpawnChargeParticle_Green_7(Vector3 pos) { Spawn(ChargeParticle_Green_7, pos); }
    public void Skill_BROWN_8_Arrived(Vector3 pos) { Spawn(Skill_BROWN_8_ArrivedEffect, pos); }
    public void SpawnChargeParticle_Yellow_9(Vector3 pos) { Spawn(ChargeParticle_Yellow_9, pos); }
    public void SpawnHealParticle(Vector3 pos) { Spawn(HealParticle, pos); }
    public void OnHealFinished(Vector3 pos) { Spawn(HealFinishedEffect, pos); }
    public void RespawnSpawnerParticle(Vector3 pos) { Spawn(RespawnSpawnerEffect, pos); }
    public void SpawnRespawnParticle(Vector3 pos) { Spawn(RespawnParticle, pos); }
    public void SpawnChargeParticle_Green_10(Vector3 pos) { Spawn(ChargeParticle_Green_10, pos); }
    public void SpawnBossDoAggro(Vector3 pos) { Spawn(BossDoAggroEffect, pos); }
    public void Particle_BossOnHeal(Vector3 pos) { Spawn(BossOnHealEffect, pos); }
    public void SpawnBossHealParticle(Vector3 pos) { Spawn(BossHealParticle, pos); }
    public void Particle_BossOnHealYellow(Vector3 pos) { Spawn(BossOnHealYellowEffect, pos); }

    /// <summary>
    /// Each call gets its own coroutine, so effects leave one by one: with LifeTime 1, two heals
    /// spawned 0.3 seconds apart despawn 0.3 seconds apart. The coroutine runs on this component,
    /// so this object has to stay active until the wait ends.
    /// </summary>
    private void Spawn(Transform prefab, Vector3 pos)
    {
        StartCoroutine(DespawnLater(EZ_PoolManager.Spawn(prefab, pos, Quaternion.identity)));
    }

    IEnumerator DespawnLater(Transform effect)
    {
        // StartCoroutine runs this up to the yield at once, so LifeTime is read at spawn time and
        // a later change affects only effects spawned after it.
        yield return new WaitForSeconds(LifeTime);
        GameManager.SetDespawn(effect);
    }
}
