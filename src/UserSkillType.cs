/// <summary>
/// Four user skill kinds, from ATKALL at zero through BUFF_SPD at three.
/// </summary>
public enum UserSkillType
{
	ATKALL,
	HEAL,
	BUFF_ATK,
	BUFF_SPD
}
