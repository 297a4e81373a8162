/// <summary>
/// Stuns one enemy for the caster's skill time.
/// </summary>
public class Skill_G_6 : SkillEffect
{
    protected override void Apply(LivingEntity caster, LivingEntity target)
    {
        target.GetSturn(caster.SkillContinuesTime);
    }
}
