/// <summary>
/// Gives every living unit armour for the caster's skill time.
/// </summary>
public class Skill_G_10 : SkillEffect
{
    protected override bool OnAllUnits => true;

    protected override void Apply(LivingEntity caster, LivingEntity target)
    {
        target.GetArmor(caster.SkillContinuesTime, Enums.ArmorRate);
    }
}
