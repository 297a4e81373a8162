/// <summary>
/// Hits every living unit with the boss's skill damage.
/// </summary>
public class Boss_Skill_Atkall : SkillEffect
{
    protected override bool OnAllUnits => true;

    protected override void Apply(LivingEntity caster, LivingEntity target)
    {
        SkillManager.Instance.AttackTarget(caster, target);
    }
}
