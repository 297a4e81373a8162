/// <summary>
/// Only shows, flying to a random enemy; SkillManager.DO_F gives the stun itself.
/// </summary>
public class Skill_B_6 : SkillEffect
{
}
