using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on a potion-skill button and enables it only when the skill can be used: a potion in
/// hand, the cooldown over and, for a buff, that buff not already running.
/// </summary>
public class CheckSkillsDelay : MonoBehaviour
{
    /// <summary>
    /// True while an attack or speed buff runs; SkillManager clears them when the fight resets.
    /// </summary>
    public static bool AtkIsEnable, SpdIsEnable;

    public UserSkillType SkillType;
    public Button SkillButton;
    /// <summary>
    /// Cooldown in scaled seconds.
    /// </summary>
    public float CoolTime = 10f;

    private bool isCooling;

    public void OnUsed()
    {
        if (SkillType.Equals(UserSkillType.BUFF_ATK))
            AtkIsEnable = true;
        else if (SkillType.Equals(UserSkillType.BUFF_SPD))
            SpdIsEnable = true;

        StartCoroutine(CoolDown());
    }

    private IEnumerator CoolDown()
    {
        isCooling = true;
        CheckCanUse();
        yield return new WaitForSeconds(CoolTime);
        isCooling = false;
        CheckCanUse();
    }

    public void CheckCanUse()
    {
        bool buffRunning = (SkillType.Equals(UserSkillType.BUFF_ATK) && AtkIsEnable)
            || (SkillType.Equals(UserSkillType.BUFF_SPD) && SpdIsEnable);
        SkillButton.enabled = DataManager.Potion >= 1 && !isCooling && !buffRunning;
    }
}
