using UnityEngine;

/// <summary>
/// The one-time diamond packages of the shop: package 2 raises the supply relic, package 3 every
/// race relic, five levels each.
/// </summary>
public class InappManager : MonoBehaviour
{
    public static InappManager Instance;

    /// <summary>
    /// Diamond prices: [1] package 2, [2] package 3.
    /// </summary>
    public int[] PACKAGE_COST = { 0, 500, 1000 };

    private const int PackageLevels = 5;

    private void Awake()
    {
        Instance = this;
    }

    public void PurchasePackage_2()
    {
        if (!Pay(DataManager.PACKAGE_2, PACKAGE_COST[1]))
            return;

        for (int i = 0; i < PackageLevels; i++)
        {
            DataManager.AddSupplyTotemLevel();
        }
        DataManager.PACKAGE_2 = true;
        DataManager.SavePackages();
        TotemManager.Instance.OnPurchasePackage_2();
        UIManager.Instance.CheckAllDiamondPurchaseButtons();
    }

    public void PurchasePackage_3()
    {
        if (!Pay(DataManager.PACKAGE_3, PACKAGE_COST[2]))
            return;

        for (int i = 0; i < DataManager.MyRaceArtiDamageLevels.Length; i++)
        {
            for (int j = 0; j < PackageLevels; j++)
            {
                DataManager.AddRaceDamageLevel(i);
                DataManager.AddRaceHpLevel(i);
            }
        }
        DataManager.PACKAGE_3 = true;
        DataManager.SavePackages();
        TotemManager.Instance.OnPurchasePackage_3();
        UIManager.Instance.CheckAllDiamondPurchaseButtons();
    }

    /// <summary>
    /// Takes the price unless the package is sold already; a shortfall flashes the diamond
    /// counter and takes nothing.
    /// </summary>
    private bool Pay(bool sold, int cost)
    {
        if (sold)
            return false;

        if (DataManager.Diamonds < cost)
        {
            UIManager.Instance.DiaDenied();
            return false;
        }
        DataManager.SetDia(false, cost);
        return true;
    }
}
