/// <summary>
/// Lowers one enemy's armour for the caster's skill time.
/// </summary>
public class Skill_G_9 : SkillEffect
{
    protected override void Apply(LivingEntity caster, LivingEntity target)
    {
        target.GetArmor(caster.SkillContinuesTime, -Enums.ArmorRate);
    }
}
