using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A pooled skill effect that shows at its caster, flies to its target and, if the fight is still
/// on, applies its effect there, then despawns. Each skill says what its target is and what it
/// does.
/// </summary>
public abstract class SkillEffect : MonoBehaviour
{
    const float FlyTime = 0.4f;

    /// <summary>
    /// True for the effects on every living unit; they fly to the player head.
    /// </summary>
    protected virtual bool OnAllUnits => false;

    protected virtual LivingEntity GetTarget()
    {
        return FightManager.Instance.GetRandomBoss();
    }

    /// <summary>
    /// Run on arrival for the target, or for each living unit.
    /// </summary>
    protected virtual void Apply(LivingEntity caster, LivingEntity target)
    {
    }

    public void DoAnimation(LivingEntity caster)
    {
        if (OnAllUnits)
        {
            bool anyAlive = MixManager.Instance.CurrentSpawnedMonster.Exists(m => m.isAlive);
            Fly(caster.HitStandard.position, anyAlive ? FightManager.Instance.playerHeadObj.myTransform : null, () =>
            {
                foreach (Monster unit in MixManager.Instance.CurrentSpawnedMonster.FindAll(m => m.isAlive))
                    Apply(caster, unit);
            });
            return;
        }

        LivingEntity target = GetTarget();
        bool alive = target != null && target.isAlive;
        Fly(caster.HitStandard.position, alive ? target.HitStandard : null, () =>
        {
            if (target.isAlive)
                Apply(caster, target);
        });
    }

    /// <summary>
    /// Flies from start to the destination's position and runs onArrival there while the fight is
    /// on; with no destination (no living target) it despawns at once.
    /// </summary>
    protected void Fly(Vector3 start, Transform destination, Action onArrival)
    {
        if (destination == null)
        {
            GameManager.SetDespawn(transform);
            return;
        }

        transform.position = start;
        SkillManager.Instance.AddOnList(transform);
        transform.DOMove(destination.position, FlyTime).OnComplete(() =>
        {
            if (FightManager.Instance.StartFight)
                onArrival();
            GameManager.SetDespawn(transform);
        });
    }

    private void OnDisable()
    {
        SkillManager.Instance.RemoveOnList(transform);
        transform.DOKill();
    }
}
