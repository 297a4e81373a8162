/// <summary>
/// Hits one enemy with the caster's skill damage.
/// </summary>
public class Skill_R_8 : SkillEffect
{
    protected override void Apply(LivingEntity caster, LivingEntity target)
    {
        SkillManager.Instance.AttackTarget(caster, target);
    }
}
