/*
 * Runs the diamond-paid upgrade screen for the supply, gold and diamond totems and for per-race
 * attack and HP totems. Levels are read from DataManager, and each price is recomputed as 50 + 50
 * × level and cached in the Current* fields. The purchase handlers check those prices and
 * GetCurrentDiaCost reports them by slot. After a level change, a Set*TotemImage method picks a
 * sprite tier, plays a drop-in or shake tween and pushes derived values out, and then the column
 * is re-initialised. Awake must run first, because it records the resting y positions that the
 * drop tween returns to.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TotemManager : MonoBehaviour
{
    public static TotemManager Instance;
    public RectTransform Grid;
    [Header("Setting Sprites")]
    public Image SupplyImage;
    public Image GoldImage;
    public Image DiaImage;
    public Image [] RaceAttackImages;
    public Image [] RaceHpImages;
    public Image [] SpellImages;
    /// <summary>
    /// Resting anchored y of each totem image, filled in Awake: slot 0 is supply, 1 gold, 2
    /// diamond, 3–8 race attack and 9–14 race HP.
    /// </summary>
    float[] ImagesDefaultAnchorPositions;

    [Header ("Sprite Box")]
    public Sprite[] Red_Wads;
    public Sprite[] Yellow_Wads;
    public Sprite[] Green_Wads;
    public Sprite[] Brown_Wads;
    public Sprite[] Purple_Wads;
    public Sprite[] Blue_Wads;
    public Sprite[] Supply_Images;
    public Sprite[] Dia_Images;
    public Sprite[] Gold_Images;

    [HideInInspector]
    public int[] CurrentRaceArtiDamageCosts = new int[6];
    [HideInInspector]
    public int[] CurrentRaceArtiHpCosts = new int[6];

    [HideInInspector]
    public int CurrentSupplyCost;
    [HideInInspector]
    public int CurrentGoldCost;
    [HideInInspector]
    public int CurrentDiaCost;

    public int FirstSupplyPurchaseCost = 100;
    public int FirstGoldPurchaseCost = 100;
    public int FirstDiaPurchaseCost = 100;
    public int FirstRaceAttackPurchaseCost = 100;
    public int FirstRaceHPPurchaseCost = 100;

    /// <summary>
    /// Passed to GameManager.returnInvideIndex together with a level to choose a sprite tier.
    /// </summary>
    int imagesInvideLevel = 5;

    [Header("Columns")]
    public TotemColumn SUPPLY_Column;
    public TotemColumn GOLD_Column;
    public TotemColumn DIA_Column;
    public TotemColumn [] RACE_DAMAGE_Column;
    public TotemColumn [] RACE_HP_Column;

    public GoldTotem goldTotem;
    public DiaTotem diaTotem;

    private void Awake()
    {
        Instance = this;
        // Fifteen slots fit six attack and six HP images at offsets 3 and 9, so each image array
        // may hold at most six entries.
        ImagesDefaultAnchorPositions = new float[15];
        ImagesDefaultAnchorPositions[0] = SupplyImage.rectTransform.anchoredPosition.y;
        ImagesDefaultAnchorPositions[1] = GoldImage.rectTransform.anchoredPosition.y;
        ImagesDefaultAnchorPositions[2] = DiaImage.rectTransform.anchoredPosition.y;
        for (int i = 0; i < RaceAttackImages.Length; i++)
        {
            ImagesDefaultAnchorPositions[getRaceAttackIndex(i)] = RaceAttackImages[i].rectTransform.anchoredPosition.y;
        }
        for (int i = 0; i < RaceHpImages.Length; i++)
        {
            ImagesDefaultAnchorPositions[GetRaceHpIndex(i)] = RaceHpImages[i].rectTransform.anchoredPosition.y;
        }
    }
    void Start()
    {
        InitAllTotems();
    }

    public void InitAllTotems()
    {
        SetSupplyTotemImage();
        SetDiaTotemImage();
        SetGoldTotemImage();

        // Uses the attack array's length for the HP images too, so RaceHpImages must be at least
        // as long.
        for (int i = 0; i < RaceAttackImages.Length; i++)
        {
            SetRaceAtkTotemImage(i);
            SetRaceHpTotemImage(i);
        }
        SetAllCosts();
    }

    void SetAllCosts()
    {
        // Price grows linearly with level: level 0 costs 50, and level 3 costs 50 + 150 = 200.
        CurrentSupplyCost = 50 + (50 * DataManager.SupplyArtiLevel);
        CurrentGoldCost = 50 + (50 * DataManager.GoldArtiLevel);
        CurrentDiaCost = 50 + (50 * DataManager.DiaArtiLevel);

        for (int i = 0; i < CurrentRaceArtiDamageCosts.Length; i++)
        {
            CurrentRaceArtiDamageCosts[i] = 50 + (50 * DataManager.MyRaceArtiDamageLevels[i]);
        }
        for (int i = 0; i < CurrentRaceArtiHpCosts.Length; i++)
        {
            CurrentRaceArtiHpCosts[i] = 50 + (50 * DataManager.MyRaceArtiHPLevels[i]);
        }

        // Columns are initialised only after every price is recomputed, so each one shows a level
        // and its matching price.
        SUPPLY_Column.Init(DataManager.SupplyArtiLevel, CurrentSupplyCost);
        GOLD_Column.Init(DataManager.GoldArtiLevel, CurrentGoldCost);
        DIA_Column.Init(DataManager.DiaArtiLevel, CurrentDiaCost);
        for (int i = 0; i < RACE_DAMAGE_Column.Length; i++)
        {
            RACE_DAMAGE_Column[i].Init(DataManager.MyRaceArtiDamageLevels[i], CurrentRaceArtiDamageCosts[i]);
        }
        for (int i = 0; i < RACE_HP_Column.Length; i++)
        {
            RACE_HP_Column[i].Init(DataManager.MyRaceArtiHPLevels[i], CurrentRaceArtiHpCosts[i]);
        }
    }

    /// <summary>
    /// Refreshes the supply totem after a package purchase by re-reading its level, recomputing the
    /// price and redrawing; no diamonds are checked or paid here.
    /// </summary>
    public void OnPurchasePackage_2()
    {
        SoundManager.Instacne.OnUpgradeSuccess();

        CurrentSupplyCost = 50 + (50 * DataManager.SupplyArtiLevel);
        SUPPLY_Column.Init(DataManager.SupplyArtiLevel, CurrentSupplyCost);
        SetSupplyTotemImage();
    }
    /// <summary>
    /// Same refresh for every race attack and HP totem; MixManager.SetAllDamageUpgrade runs last,
    /// after the image setters have rewritten the race bonuses in Enums.
    /// </summary>
    public void OnPurchasePackage_3()
    {
        SoundManager.Instacne.OnUpgradeSuccess();

        for (int i = 0; i < CurrentRaceArtiDamageCosts.Length; i++)
        {
            CurrentRaceArtiDamageCosts[i] = 50 + (50 * DataManager.MyRaceArtiDamageLevels[i]);
        }
        for (int i = 0; i < CurrentRaceArtiHpCosts.Length; i++)
        {
            CurrentRaceArtiHpCosts[i] = 50 + (50 * DataManager.MyRaceArtiHPLevels[i]);
        }

        for (int i = 0; i < RACE_DAMAGE_Column.Length; i++)
        {
            SetRaceAtkTotemImage(i);
            RACE_DAMAGE_Column[i].Init(DataManager.MyRaceArtiDamageLevels[i], CurrentRaceArtiDamageCosts[i]);
        }
        for (int i = 0; i < RACE_HP_Column.Length; i++)
        {
            SetRaceHpTotemImage(i);
            RACE_HP_Column[i].Init(DataManager.MyRaceArtiHPLevels[i], CurrentRaceArtiHpCosts[i]);
        }
        MixManager.Instance.SetAllDamageUpgrade();
    }

    public void OnPurchaseSupplyArtifact()
    {
        // The test is strict less-than, so holding exactly the price is enough; on a shortfall,
        // nothing changes except the denial call.
        if(DataManager.Diamonds < CurrentSupplyCost)
        {
            UIManager.Instance.DiaDenied();return;
        }
        SoundManager.Instacne.OnUpgradeSuccess();
        // Pays the old price before the level is raised. Example: at level 2 the price is 150, the
        // level becomes 3 and the next price is 200.
        DataManager.SetDia (false, CurrentSupplyCost);
        DataManager.AddSupplyTotemLevel();

        CurrentSupplyCost = 50 + (50 * DataManager.SupplyArtiLevel);
        // Image before column: SetSupplyTotemImage also updates DataManager.MaxSupplyCount and the
        // supply text.
        SetSupplyTotemImage();
        SUPPLY_Column.Init(DataManager.SupplyArtiLevel, CurrentSupplyCost);
    }
    public void OnPurchaseGoldArtifact()
    {
        if (DataManager.Diamonds < CurrentGoldCost)
        {
            UIManager.Instance.DiaDenied(); return;
        }
        SoundManager.Instacne.OnUpgradeSuccess();
        DataManager.SetDia (false, CurrentGoldCost);
        DataManager.AddGoldTotemLevel();

        CurrentGoldCost = 50 + (50 * DataManager.GoldArtiLevel);
        SetGoldTotemImage();
        GOLD_Column.Init(DataManager.GoldArtiLevel, CurrentGoldCost);
    }
    public void OnPurchaseDiaArtifact()
    {
        if (DataManager.Diamonds < CurrentDiaCost)
        {
            UIManager.Instance.DiaDenied(); return;
        }
        SoundManager.Instacne.OnUpgradeSuccess();
        DataManager.SetDia (false, CurrentDiaCost);

        DataManager.AddDiaTotemLevel();

        CurrentDiaCost = 50 + (50 * DataManager.DiaArtiLevel);
        SetDiaTotemImage();
        DIA_Column.Init(DataManager.DiaArtiLevel, CurrentDiaCost);
    }
    /// <summary>
    /// index selects a race from 0 to 5 and is not range-checked before it indexes the cost array.
    /// </summary>
    public void OnPurchaseRaceDamage(int index)
    {
        if (DataManager.Diamonds < CurrentRaceArtiDamageCosts[index])
        {
            UIManager.Instance.DiaDenied();return;
        }
        SoundManager.Instacne.OnUpgradeSuccess();
        DataManager.SetDia (false, CurrentRaceArtiDamageCosts[index]);
        DataManager.AddRaceDamageLevel(index);
        CurrentRaceArtiDamageCosts[index] = 50 + (50 * DataManager.MyRaceArtiDamageLevels[index]);
        SetRaceAtkTotemImage(index);
        RACE_DAMAGE_Column[index].Init(DataManager.MyRaceArtiDamageLevels[index], CurrentRaceArtiDamageCosts[index]);
        // Only damage purchases notify MixManager; OnPurchaseRaceHp does not.
        MixManager.Instance.SetAllDamageUpgrade();
    }
    public void OnPurchaseRaceHp(int index)
    {
        if (DataManager.Diamonds < CurrentRaceArtiHpCosts[index])
        {
            UIManager.Instance.DiaDenied();return;
        }
        SoundManager.Instacne.OnUpgradeSuccess();
        DataManager.SetDia (false, CurrentRaceArtiHpCosts[index]);
        DataManager.AddRaceHpLevel(index);

        CurrentRaceArtiHpCosts[index] = 50 + (50 * DataManager.MyRaceArtiHPLevels[index]);
        SetRaceHpTotemImage(index);
        RACE_HP_Column[index].Init(DataManager.MyRaceArtiHPLevels[index], CurrentRaceArtiHpCosts[index]);
    }

    public void OnSetActive()
    {
        // Resets the grid's offset to its origin.
        this.Grid.anchoredPosition = Vector2.zero;
    }
    void SetSupplyTotemImage()
    { 
        int lev = DataManager.SupplyArtiLevel;
        // Level 0 keeps the image hidden, though a sprite is still assigned below.
        if (lev.Equals(0))
            SupplyImage.enabled = false;
        else
        {
            // The drop-in plays only when a hidden image reaches exactly level 1; loading at a
            // higher level just shows the image in place.
            if (SupplyImage.enabled == false && lev.Equals(1))
            {
                DoDropAnimation(SupplyImage.rectTransform, 0);
            }
            SupplyImage.enabled = true;
        }

        int index = GameManager.returnInvideIndex(lev, imagesInvideLevel);
        // Clamps the tier to the last sprite, so levels beyond the final tier keep showing it.
        if (index > Supply_Images.Length - 1)index = Supply_Images.Length - 1;

        // Shakes only when the tier changes above level 1, since the level-1 reveal already has
        // the drop tween.
        if (lev > 1 && SupplyImage.sprite != Supply_Images[index])
        {
            DoPunchRot(SupplyImage.rectTransform, false);
        }

        SupplyImage.sprite = Supply_Images[index];
        SupplyImage.SetNativeSize();
        // Supply cap is 12 plus the level; for example, level 3 gives 15.
        DataManager.MaxSupplyCount = 12 + lev;
        UIManager.Instance.SetSupplyText();
    }
    void SetGoldTotemImage()
    {
        int lev = DataManager.GoldArtiLevel;
        if (lev.Equals(0))
            GoldImage.enabled = false;
        else
        {
            if (GoldImage.enabled == false && lev.Equals(1))
            {
                DoDropAnimation(GoldImage.rectTransform, 1);
            }
            GoldImage.enabled = true;
        }
        int index = GameManager.returnInvideIndex(lev, imagesInvideLevel);

        // Gold and diamond totems clamp the tier the same way but never shake.
        if (index > Gold_Images.Length - 1) index = Gold_Images.Length - 1;
        GoldImage.sprite = Gold_Images[index];
        GoldImage.SetNativeSize();
        goldTotem.Init();
    }
    void SetDiaTotemImage()
    { 
        int lev = DataManager.DiaArtiLevel;
        if (lev.Equals(0))
            DiaImage.enabled = false;
        else
        {
            if (DiaImage.enabled == false && lev.Equals(1))
            {
                DoDropAnimation(DiaImage.rectTransform, 2);
            }
            DiaImage.enabled = true;
        }
        int index = GameManager.returnInvideIndex(lev, imagesInvideLevel);

        if (index > Dia_Images.Length - 1) index = Dia_Images.Length - 1;
        DiaImage.sprite = Dia_Images[index];
        DiaImage.SetNativeSize();
        diaTotem.Init();
    }
    void SetRaceAtkTotemImage(int index)
    {
        int lev = DataManager.MyRaceArtiDamageLevels[index];
        if (lev.Equals(0))
            RaceAttackImages[index].enabled = false;
        else
        {
            if (RaceAttackImages[index].enabled == false && lev.Equals(1))
            {
                DoDropAnimation(RaceAttackImages[index].rectTransform, getRaceAttackIndex(index));
            }
            RaceAttackImages[index].enabled = true;
        }

        int fill_index = GameManager.returnInvideIndex(lev, imagesInvideLevel);
        // Compares against the sprite for the new tier; a different sprite means the level has
        // crossed into another tier.
        if (lev > 1 && RaceAttackImages[index].sprite != returnRaceSprite(index, fill_index))
        {
            // Passing true makes the shake finish with the image turned 180° around Y.
            DoPunchRot(RaceAttackImages[index].rectTransform, true);
        }
        RaceAttackImages[index].sprite = returnRaceSprite(index, fill_index);
        RaceAttackImages[index].SetNativeSize();
        SetRaceDamage(index, lev);
    }
    void SetRaceHpTotemImage(int index)
    {
        int lev = DataManager.MyRaceArtiHPLevels[index];
        if (lev.Equals(0))
            RaceHpImages[index].enabled = false;
        else
        {
            if (RaceHpImages[index].enabled == false && lev.Equals(1))
            {
                DoDropAnimation(RaceHpImages[index].rectTransform, GetRaceHpIndex(index));
            }
            RaceHpImages[index].enabled = true;
        }
        int fill_index = GameManager.returnInvideIndex(lev, imagesInvideLevel);
        if (lev > 1 && RaceHpImages[index].sprite != returnRaceSprite(index, fill_index))
        {
            DoPunchRot(RaceHpImages[index].rectTransform, false);
        }
        RaceHpImages[index].sprite = returnRaceSprite(index, fill_index);
        RaceHpImages[index].SetNativeSize();
        SetRaceHp(index, lev);
    }

    void SetRaceDamage(int index,int lev)
    {
        if (lev.Equals(0))
            return;
        // Bonus is 0.2 per level, so level 3 stores 0.6; level 0 returns before writing, leaving
        // any stored value as it is.
        float val = 0.2f * lev;
        Enums.RACE_DAMAGEBONUS[index] = val;
    }
    void SetRaceHp(int index, int lev)
    {
        if (lev.Equals(0))
            return;
        float val = 0.2f * lev;
        Enums.RACE_HPBONUS[index] = val;
    }
    private Sprite returnRaceSprite(int raceIndex, int lev)
    {
        // Tiers above 4 reuse the fifth sprite, so each colour array needs five entries.
        if (lev > 4) lev = 4;
        Sprite spr = null;
        switch (raceIndex)
        {
            case 0: spr = Red_Wads[lev]; break;
            case 1: spr = Yellow_Wads[lev]; break;
            case 2: spr = Green_Wads[lev]; break;
            case 3: spr = Brown_Wads[lev]; break;
            case 4: spr = Purple_Wads[lev]; break;
            case 5: spr = Blue_Wads[lev]; break;
            
            // Race indices outside 0–5 yield null.
            default:
                break;
        }
        return spr;
    }
    private void DoDropAnimation(RectTransform obj, int posIndex)
    {
        // Killing earlier tweens fires their OnKill resets before the image is moved.
        obj.DOKill();
        // Starts 400 units above the resting y and bounces down over half a second.
        obj.anchoredPosition = new Vector2(obj.anchoredPosition.x, ImagesDefaultAnchorPositions[posIndex] + 400);
        // DOTween also kills a tween when it finishes, so this OnKill snaps the image to rest
        // whether the drop completes or is interrupted.
        obj.DOAnchorPosY(ImagesDefaultAnchorPositions[posIndex], 0.5f).SetEase(Ease.OutBounce).OnKill(() =>
        {
            obj.anchoredPosition = new Vector2(obj.anchoredPosition.x, ImagesDefaultAnchorPositions[posIndex]);
        });
    }
    private void DoPunchRot(RectTransform obj, bool isAttack)
    {
        SoundManager.Instacne.OnTotemShake();
        obj.DOKill();
        // Pops to 1.5× and shrinks back over 2.5 seconds while a five-second punch rotation runs.
        obj.localScale = Vector3.one * 1.5f;
        obj.DOScale(Vector3.one, 2.5f).OnKill(() =>
        {
            obj.localScale = Vector3.one;
        });
        obj.DOPunchRotation(Vector3.one * 10, 5, 10, 1).OnKill(() =>
        {
            // Restores the resting rotation whenever the punch ends or is cut short by the next
            // DOKill.
            obj.rotation = isAttack ? Quaternion.Euler(0, 180f, 0) : Quaternion.Euler(0, 0, 0);
        });
    }

    int getRaceAttackIndex(int index)
    {
        // Race attack slot; for example, race 2 maps to slot 5.
        return index + 3;
    }
    int GetRaceHpIndex(int index)
    {
        // Race HP slot; for example, race 2 maps to slot 11.
        return index + 9;
    }

    // Return Indxes
    // 0 :Supply, 1 : Gold, 2 : Dia
    // 3 - 8 :Race Damage
    // 9 - 14 :Race HP
    // 15 - 16 :Packages
    public int GetCurrentDiaCost(int index)
    {
        // Stays 0 for negative indices and for anything above 16.
        int val = 0;
        if (index <= 2)
        {
            if (index.Equals(0))
                val = CurrentSupplyCost;
            else if (index.Equals(1))
                val = CurrentGoldCost;
            else if (index.Equals(2))
                val = CurrentDiaCost;
        }else if(index >= 3 && index < 9)
        {
            // Example: slot 5 reads CurrentRaceArtiDamageCosts[2].
            val = CurrentRaceArtiDamageCosts[index - 3];
        }else if(index >= 9 && index < 15)
        {
            val = CurrentRaceArtiHpCosts[index - 9];
        }else if(index >= 15)
        {
            // Package slots read PACKAGE_COST entries 1 and 2, not entry 0.
            if (index.Equals(15))
                val = InappManager.Instance.PACKAGE_COST[1];
            else if (index.Equals(16))
                val = InappManager.Instance.PACKAGE_COST[2];
        }
        return val;
    }
}
