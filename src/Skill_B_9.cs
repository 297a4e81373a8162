/// <summary>
/// Stuns one enemy for the caster's skill time.
/// </summary>
public class Skill_B_9 : SkillEffect
{
    protected override void Apply(LivingEntity caster, LivingEntity target)
    {
        target.GetSturn(caster.SkillContinuesTime);
    }
}
