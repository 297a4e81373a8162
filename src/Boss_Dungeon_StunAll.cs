/// <summary>
/// Stuns every living unit for the boss's skill time, except those with PassiveType.A.
/// </summary>
public class Boss_Dungeon_StunAll : SkillEffect
{
    protected override bool OnAllUnits => true;

    protected override void Apply(LivingEntity caster, LivingEntity target)
    {
        if (((Monster)target).myPassiveType != PassiveType.A)
            target.GetSturn(caster.SkillContinuesTime);
    }
}
