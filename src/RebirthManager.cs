/*
 * Pays MaxStage * DiamondsPerStage diamonds, resets the current and best stage to 0 and saves the
 * best stage. It then raises OnRebirth for the other managers and refreshes the cost and stage
 * texts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rebirth: pays diamonds for the best stage reached and starts over from stage 1.
/// </summary>
public class RebirthManager : MonoBehaviour
{
    public static RebirthManager Instance;

    public Text CostText;
    public int DiamondsPerStage = 10;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        SetMainPanelCostText();
    }

    private int GetRebirthReward()
    {
        // With MaxStage 12 and 10 diamonds per stage, the reward is 120.
        return DataManager.MaxStage * DiamondsPerStage;
    }

    public void SetMainPanelCostText()
    {
        CostText.text = string.Format("{0}", GetRebirthReward());
    }

    public void DoRebirth()
    {
        DataManager.SetDia(true, GetRebirthReward());
        SoundManager.Instacne.OnRebirthStart();

        DataManager.MaxStage = 0;
        DataManager.CurrentStage = 0;
        DataManager.SaveMaxStage();
        GameManager.OnRebirth();

        SoundManager.Instacne.OnRebirthFin();
        SetMainPanelCostText();
        UIManager.Instance.SetStageText();
    }
}
