using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One relic row of the shrine: its level and its diamond price.
/// </summary>
public class TotemColumn : MonoBehaviour
{
    public Text LevelText;
    public Text CostText;

    public void Init(int level, int cost)
    {
        LevelText.text = string.Format("Lv.{0}", level);
        CostText.text = string.Format("{0}", cost);
    }
}
