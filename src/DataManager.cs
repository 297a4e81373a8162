using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The player's saved progress, kept in static fields: loaded from ObscuredPrefs in Awake and
/// saved on each change. Currency changes refresh their counter and what depends on them.
/// </summary>
public class DataManager : MonoBehaviour
{
    public static int GOLD;
    public static int Diamonds;
    public static int Potion;

    /// <summary>
    /// Stage indexes from 0. CurrentStage is the one being fought; MaxStage is saved.
    /// </summary>
    public static int CurrentStage;
    public static int MaxStage;

    /// <summary>
    /// One level a pet; the dungeon boss of a pet fights at that pet's level.
    /// </summary>
    public static int[] PET_Levels;
    public static int[] DungeonBoss_Levels
    {
        get { return PET_Levels; }
    }

    public static int SupplyArtiLevel;
    public static int GoldArtiLevel;
    public static int DiaArtiLevel;
    public static int[] MyRaceArtiDamageLevels;
    public static int[] MyRaceArtiHPLevels;

    /// <summary>
    /// The unit cap (TotemManager sets it from the supply relic) and the units on the field now.
    /// </summary>
    public static int MaxSupplyCount = 12;
    public static int CurrentSupplyCount;

    /// <summary>
    /// The MobType of each unit on the field, in the order spawned.
    /// </summary>
    public static List<int> FieldMonsters;

    public static bool NOADS;
    public static bool PACKAGE_2;
    public static bool PACKAGE_3;

    /// <summary>
    /// What a fresh save starts with: enough diamonds for a first relic and a few potions.
    /// </summary>
    const int FirstDiamonds = 100;
    const int FirstPotions = 3;

    private void Awake()
    {
        GOLD = ObscuredPrefs.GetInt("GOLD");
        Diamonds = ObscuredPrefs.GetInt("Diamonds", FirstDiamonds);
        Potion = ObscuredPrefs.GetInt("Potion", FirstPotions);
        MaxStage = ObscuredPrefs.GetInt("MaxStage");
        CurrentStage = MaxStage;

        PET_Levels = LoadLevels("PET_Levels", 3);
        SupplyArtiLevel = ObscuredPrefs.GetInt("SupplyArtiLevel");
        GoldArtiLevel = ObscuredPrefs.GetInt("GoldArtiLevel");
        DiaArtiLevel = ObscuredPrefs.GetInt("DiaArtiLevel");
        MyRaceArtiDamageLevels = LoadLevels("MyRaceArtiDamageLevels", 6);
        MyRaceArtiHPLevels = LoadLevels("MyRaceArtiHPLevels", 6);

        string field = ObscuredPrefs.GetString("FieldMonsters");
        FieldMonsters = field.Length == 0 ? new List<int>() : field.Split(',').Select(int.Parse).ToList();

        NOADS = ObscuredPrefs.GetBool("NOADS");
        PACKAGE_2 = ObscuredPrefs.GetBool("PACKAGE_2");
        PACKAGE_3 = ObscuredPrefs.GetBool("PACKAGE_3");
    }

    static int[] LoadLevels(string key, int count)
    {
        int[] levels = new int[count];
        for (int i = 0; i < count; i++)
        {
            levels[i] = ObscuredPrefs.GetInt(key + i);
        }
        return levels;
    }

    /// <summary>
    /// The flash index is 1 for a gain and 2 for a loss.
    /// </summary>
    public static void SetCoin(bool isPlus, int amount)
    {
        GOLD += isPlus ? amount : -amount;
        ObscuredPrefs.SetInt("GOLD", GOLD);
        if (isPlus)
            SoundManager.Instacne.OnGetCoin();
        UIManager.Instance.OnGetCoin(isPlus ? 1 : 2, amount);
        UIManager.Instance.CheckAllGoldPurchaseButtons();
    }

    public static void SetDia(bool isPlus, int amount)
    {
        Diamonds += isPlus ? amount : -amount;
        ObscuredPrefs.SetInt("Diamonds", Diamonds);
        if (isPlus)
            SoundManager.Instacne.OnGetDiamonds();
        UIManager.Instance.OnGetDia(isPlus ? 1 : 2, amount);
        UIManager.Instance.CheckAllDiamondPurchaseButtons();
    }

    public static void SetPotion(bool isPlus, int amount)
    {
        Potion += isPlus ? amount : -amount;
        ObscuredPrefs.SetInt("Potion", Potion);
        UIManager.Instance.OnGetPotion(isPlus ? 1 : 2, amount);
        SkillManager.Instance.CheckAllCheckersCanUse();
    }

    public static void SaveMaxStage()
    {
        ObscuredPrefs.SetInt("MaxStage", MaxStage);
    }

    public static void AddPetLevels(int index)
    {
        PET_Levels[index]++;
        ObscuredPrefs.SetInt("PET_Levels" + index, PET_Levels[index]);
    }

    public static void AddSupplyTotemLevel()
    {
        ObscuredPrefs.SetInt("SupplyArtiLevel", ++SupplyArtiLevel);
    }

    public static void AddGoldTotemLevel()
    {
        ObscuredPrefs.SetInt("GoldArtiLevel", ++GoldArtiLevel);
    }

    public static void AddDiaTotemLevel()
    {
        ObscuredPrefs.SetInt("DiaArtiLevel", ++DiaArtiLevel);
    }

    public static void AddRaceDamageLevel(int index)
    {
        ObscuredPrefs.SetInt("MyRaceArtiDamageLevels" + index, ++MyRaceArtiDamageLevels[index]);
    }

    public static void AddRaceHpLevel(int index)
    {
        ObscuredPrefs.SetInt("MyRaceArtiHPLevels" + index, ++MyRaceArtiHPLevels[index]);
    }

    public static void SavePackages()
    {
        ObscuredPrefs.SetBool("PACKAGE_2", PACKAGE_2);
        ObscuredPrefs.SetBool("PACKAGE_3", PACKAGE_3);
    }

    public static void SaveFieldMonsters()
    {
        ObscuredPrefs.SetString("FieldMonsters", string.Join(",", FieldMonsters));
    }
}
