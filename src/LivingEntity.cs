using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// What units (Monster) and enemies (Boss) share: health, damage and the statuses that skills give
/// or take. While FightManager.StartFight, a living, unstunned entity attacks its target every
/// Enums.AttackDelay seconds and casts its skill every Enums.SkillDelay seconds.
/// </summary>
public abstract class LivingEntity : MonoBehaviour
{
    public Transform myTransform;
    /// <summary>
    /// Where hits land and skill effects start.
    /// </summary>
    public Transform HitStandard;
    public AttackType myAttackType;

    public float health;
    public float TempMaxHealth;
    public float CurrentDamage;
    public float SkillDamage;
    public float SkillContinuesTime = Enums.SkillTime;
    public bool isAlive;

    /// <summary>
    /// Attacked while alive; otherwise each attack picks a random living enemy.
    /// </summary>
    public LivingEntity targetMob;

    private float attackTimer;
    private float skillTimer;

    // Seconds left of each status.
    private float sturnTime;
    private float nolimitTime;
    private float buffAtkTime;
    private float buffSpdTime;
    private float armorTime;

    /// <summary>
    /// Share of the damage taken away while armorTime lasts; below zero, damage is raised.
    /// </summary>
    private float armor;

    private int poisonTicks;
    private float poisonDamage;
    private float poisonTimer;

    protected virtual void Awake()
    {
        myTransform = transform;
    }

    protected virtual void Update()
    {
        float dt = Time.deltaTime;
        sturnTime -= dt;
        nolimitTime -= dt;
        buffAtkTime -= dt;
        buffSpdTime -= dt;
        armorTime -= dt;

        if (!isAlive || !FightManager.Instance.StartFight)
            return;

        UpdatePoison(dt);
        if (sturnTime > 0f || !isAlive)
            return;

        attackTimer += (buffSpdTime > 0f) ? dt * Enums.BuffSpdRate : dt;
        if (attackTimer >= Enums.AttackDelay)
        {
            attackTimer = 0f;
            Attack();
        }

        skillTimer += dt;
        if (skillTimer >= Enums.SkillDelay)
        {
            skillTimer = 0f;
            DoSkill();
        }
    }

    private void Attack()
    {
        LivingEntity target = (targetMob != null && targetMob.isAlive) ? targetMob : GetRandomEnemy();
        if (target == null || !target.isAlive)
            return;

        if (myAttackType.Equals(AttackType.Melee))
            SoundManager.Instacne.OnMeleeHit();
        else
            SoundManager.Instacne.OnShootMissile();

        float damage = (buffAtkTime > 0f) ? CurrentDamage * Enums.BuffAtkRate : CurrentDamage;
        if (nolimitTime > 0f)
        {
            foreach (LivingEntity enemy in GetEnemies())
            {
                enemy.TakeDamage(this, damage, (int)myAttackType);
            }
        }
        else
        {
            target.TakeDamage(this, damage, (int)myAttackType);
        }
    }

    private void UpdatePoison(float dt)
    {
        if (poisonTicks < 1)
            return;

        poisonTimer += dt;
        if (poisonTimer >= 1f)
        {
            poisonTimer = 0f;
            poisonTicks--;
            TakeDamage(null, poisonDamage, 2);
        }
    }

    /// <summary>
    /// The kind is the attack's AttackType, or 2 for a skill; armour changes what is taken.
    /// </summary>
    public void TakeDamage(LivingEntity attacker, float dmg, int kind)
    {
        if (!isAlive)
            return;

        float taken = Mathf.Min(health, (armorTime > 0f) ? dmg * (1f - armor) : dmg);
        health -= taken;
        if (health <= 0f)
        {
            health = 0f;
            isAlive = false;
        }
        OnDamaged(taken);
    }

    public void GetHeal(float amount)
    {
        if (!isAlive)
            return;

        health = Mathf.Min(TempMaxHealth, health + amount);
        OnHealed();
    }

    public void GetSturn(float time)
    {
        sturnTime = Mathf.Max(sturnTime, time);
    }

    /// <summary>
    /// For the time, each attack hits every living enemy.
    /// </summary>
    public void GetNolimit(float time)
    {
        nolimitTime = time;
    }

    /// <summary>
    /// The amount is dealt in one-second ticks over the time.
    /// </summary>
    public void GetThunderPoison(float time, float amount)
    {
        poisonTicks = Mathf.Max(1, Mathf.RoundToInt(time));
        poisonDamage = amount / poisonTicks;
        poisonTimer = 0f;
    }

    public void GetAggro(LivingEntity attacker)
    {
        targetMob = attacker;
    }

    public void GetBuffAtk(float time)
    {
        buffAtkTime = time;
    }

    public void GetBuffSpd(float time)
    {
        buffSpdTime = time;
    }

    /// <summary>
    /// Armour (a share above zero) or armour down (below zero) for the time.
    /// </summary>
    public void GetArmor(float time, float share)
    {
        armorTime = time;
        armor = share;
    }

    /// <summary>
    /// Ends stuns, buffs, armour, poison and attacks under way, at a stage's end. The skill keeps
    /// charging from one stage to the next.
    /// </summary>
    public void DoCancleAll()
    {
        sturnTime = nolimitTime = buffAtkTime = buffSpdTime = armorTime = 0f;
        poisonTicks = 0;
        attackTimer = 0f;
        targetMob = null;
    }

    /// <summary>
    /// Steps back from the fight over aniInTime and, after the delay, returns over aniOutTime.
    /// </summary>
    public void DoAnimationBack(float aniInTime, float delay, float aniOutTime, bool isEnemy)
    {
        float x = myTransform.position.x;
        myTransform.DOKill();
        myTransform.DOMoveX(isEnemy ? x + 2f : x - 2f, aniInTime).OnComplete(() =>
        {
            myTransform.DOMoveX(x, aniOutTime).SetDelay(delay);
        });
    }

    protected abstract LivingEntity GetRandomEnemy();

    /// <summary>
    /// The living enemies, in a copy that deaths do not change.
    /// </summary>
    protected abstract List<LivingEntity> GetEnemies();

    protected abstract void DoSkill();

    protected abstract void OnDamaged(float dmg);

    protected abstract void OnHealed();
}
