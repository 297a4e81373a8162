/// <summary>
/// Heals every living unit by the caster's skill damage.
/// </summary>
public class Skill_BROWN_10 : SkillEffect
{
    protected override bool OnAllUnits => true;

    protected override void Apply(LivingEntity caster, LivingEntity target)
    {
        target.GetHeal(caster.SkillDamage);
    }
}
