/// <summary>
/// Hits one unit with the boss's skill damage.
/// </summary>
public class Boss_Skill_AttackOne : SkillEffect
{
    protected override LivingEntity GetTarget()
    {
        return FightManager.Instance.GetRandomMonster();
    }

    protected override void Apply(LivingEntity caster, LivingEntity target)
    {
        SkillManager.Instance.AttackTarget(caster, target);
    }
}
