/// <summary>
/// Hits one enemy with the caster's skill damage.
/// </summary>
public class Skill_P_10 : SkillEffect
{
    protected override void Apply(LivingEntity caster, LivingEntity target)
    {
        SkillManager.Instance.AttackTarget(caster, target);
    }
}
