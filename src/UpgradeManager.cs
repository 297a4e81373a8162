using UnityEngine;

/// <summary>
/// Gold prices of the six race upgrades, read by UIManager to enable their buttons.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
    public static UpgradeManager Instance;

    public int[] CurrentRaceCosts = { 500, 500, 500, 500, 500, 500 };

    private void Awake()
    {
        Instance = this;
    }
}
