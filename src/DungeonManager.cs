/*
 * Runs the pet-boss dungeon by reacting to GameManager's static rebirth and dungeon events,
 * resyncing every DungeonColumn with DataManager.PET_Levels, and showing the boss info box and the
 * result panel. OnDungeonFightInit fills the box for the boss chosen by CurrentPetBossType and
 * clears the finish flags. OnDungeonFightFinished then either calls DataManager.AddPetLevels and
 * shows a two-level comparison, or goes straight back home. Damage and time values come from a pet
 * level through the formulas below, with level 0 shown as placeholder text.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class DungeonManager : MonoBehaviour
{
    public static DungeonManager Instance;

    public DungeonColumn[] Columns;

    public Color ButtonEnableColor, ButtonDisableColor;

    public PetType CurrentPetBossType;

    /// <summary>
    /// Nothing in this class sets this to true; it is reset at fight start and read when the fight
    /// finishes and in SetResult.
    /// </summary>
    public bool isSuccess;

    public bool CheckedFinish;

    public RectTransform ResultPanel;
    public RectTransform UIBox;
    public Button ResultUIButton;
    
    public DungeonPet[] PetArray;
    public Transform[] PetHeads;
    public Transform[] brightBg;
    public Text LevelText;
    public Text InfoText;
    public Text NameText;

    public Image ResultAtkIconImage;
    public Image ResultAtkIconImageSecond;
    public Sprite[] ResultAtkIconImages;

    [Header ("Box_Up")]
    public Text Up_DamageText;
    public Text Up_TimeText;
    [Header ("Box_Down")]
    public Text Down_DamageText;
    public Text Down_TimeText;

    [Header("Ingame Box")]
    public Text Box_NameText;
    public Text Box_LevelText;
    public Text Box_SkillInfoText;
    public Text Box_SpeechBubbleText;
    public Text Box_DamageText;
    public Text Box_HpText;
    public Button Box_GiveUpButton;

    public Image IconImage;
    public Sprite[] IconImages;

    public string[] Type_1RandomSpeechText;
    public string[] Type_2RandomSpeechText;
    public string[] Type_3RandomSpeechText;

    /// <summary>
    /// Boss type 2 shows its damage value in seconds, using a different formula from the other
    /// types.
    /// </summary>
    public const int StunBossIndex = 2;

    void Awake ()
    {
        Instance = this;

        // The handlers hang on static events, so they are attached in Awake before any event can
        // fire; InitAll also runs on Start, rebirth and return home to resync columns with the
        // stored levels.
        GameManager.OnRebirth += OnRebirth;
        GameManager.OnDungeonFightFinished += OnDungeonFightFinished;
        GameManager.OnDungeonFightInit += OnDungeonFightInit;
        GameManager.OnDungeonToHomeStart += OnDungeonToHomeStart;
        GameManager.OnDungeonToHomeFin += OnDungeonToHomeFin;
    }

    void OnRebirth ()
    {
        InitAll (false);
    }

    void Start ()
    {
        InitAll (false);
    }

    void OnDungeonToHomeFin ()
    {
        InitAll (false);
        DoSpeechTextTween (false, 0);
    }

    void OnDungeonFightInit ()
    {
        // Re-enables give-up, which OnDungeonFightFinished disables.
        Box_GiveUpButton.enabled = true;

        InitAll (true);

        // The info box, icon and speech line all use this one boss index, so CurrentPetBossType
        // must be set before this event is raised.
        SetBoxTexts (GetLevel(GetCurrentBossIndex()), GetCurrentBossIndex());

        CheckedFinish = false;
        isSuccess = false;
    }

    public void DoGiveUp ()
    {
        // Stops the fight before raising the return-home event.
        FightManager.Instance.StartFight = false;
        GameManager.OnDungeonToHomeStart ();
    }
    
    public void InitAll (bool isInDungeon)
    {
        for (int i = 0; i < Columns.Length; i++)
        {
            // Column i reads PET_Levels[i], so PET_Levels must be at least as long as Columns.
            Columns[i].Init(isInDungeon, DataManager.PET_Levels[i]);
        }
    }


    public void BackHome ()
    {
        GameManager.OnDungeonToHomeStart ();
    }

    int GetCurrentBossIndex ()
    {
        // The enum value serves directly as the index into Columns, IconImages,
        // ResultAtkIconImages and PET_Levels.
        return (int)CurrentPetBossType;
    }

    void OnDungeonFightFinished ()
    {
        CheckedFinish = true;
        Box_GiveUpButton.enabled = false;

        // On failure no level is added and no result panel opens; BackHome raises the home-start
        // event, whose handler here runs SetResult(false).
        if (isSuccess)
        {
            // The level is added before SetTexts reads it, so the result compares the new level
            // with the one below it.
            DataManager.AddPetLevels(GetCurrentBossIndex());   
            SetResult (true);
            SetTexts(GetLevel(GetCurrentBossIndex()), GetCurrentBossIndex());
        }
        else
        {
            BackHome ();
        }
    }

    public void DoSpeechTextTween (bool tru, int TypeIndex)
    {
        if (tru) {
            string text = string.Empty;

            // Only 0, 1 and 2 pick a line; any other index leaves the text empty.
            switch (TypeIndex)
            {
                case 0:
                    text = Type_1RandomSpeechText[Random.Range (0, Type_1RandomSpeechText.Length)];
                    break;

                case 1:
                    text = Type_2RandomSpeechText[Random.Range (0, Type_2RandomSpeechText.Length)];
                    break;

                case 2:
                    text = Type_3RandomSpeechText[Random.Range (0, Type_3RandomSpeechText.Length)];
                    break;
                    
            }

            Box_SpeechBubbleText.text = string.Empty;
            // Clears the bubble, then types the line in over one second after a three-second
            // delay; passing false kills that tween and leaves whatever text is already shown.
            Box_SpeechBubbleText.DOText (text, 1f).SetDelay (3f);
        }
        else {
            Box_SpeechBubbleText.DOKill (false);
        }
    }

    void SetBoxTexts (int CurrentLevel, int TypeIndex)
    {
        // The stored level is displayed plus one, so stored 0 shows Lv.1; the boss stats are
        // computed from the stored level and scaled by ten.
        int realLevel = CurrentLevel + 1;

        DungeonColumn column = Columns[TypeIndex];
        int abilityLevel = Enums.GetDungeonBossAbilityLevel (CurrentLevel, TypeIndex);
        float DMG = Enums.returnNormalMobDamage (abilityLevel) * 10f;
        float HP = Enums.returnNormalMobHp (abilityLevel) * 10f;

        IconImage.sprite = IconImages[TypeIndex];
        Box_NameText.text = string.Format ("{0}", column.myName);
        Box_LevelText.text = string.Format ("Lv.{0}", realLevel);
        Box_SkillInfoText.text = string.Format ("{0}", column.myInfo);
        Box_DamageText.text = string.Format ("{0}", DMG);
        Box_HpText.text = string.Format ("{0}", HP);

        DoSpeechTextTween (true, TypeIndex);
    }

    void SetTexts (int CurrentLevel, int TypeIndex)
    {
        // Up uses the current level and Down the level below; for example after reaching level 3,
        // type 0 compares damage 0.35 with 0.30 shown as percentages, and at level 1 the Down
        // texts read ---- and the level reads Lv.-.
        int DownLevel = CurrentLevel - 1;

        Up_DamageText.text = GetDamageText (TypeIndex, CurrentLevel);
        Up_TimeText.text = GetTimeText (TypeIndex, CurrentLevel);

        Down_DamageText.text = GetDamageText (TypeIndex, DownLevel);
        Down_TimeText.text = GetTimeText (TypeIndex, DownLevel);



        DungeonColumn column = Columns[TypeIndex];

        LevelText.text = DownLevel.Equals (0) ? "Lv.-" : string.Format ("Lv.{0}", DownLevel);
        InfoText.text = string.Format ("{0}", column.myInfo);
        NameText.text = string.Format ("Lv.{0}   {1}", CurrentLevel, column.myName);

        ResultAtkIconImage.sprite = ResultAtkIconImages[TypeIndex];
        ResultAtkIconImageSecond.sprite = ResultAtkIconImages[TypeIndex];

        ResultAtkIconImage.SetNativeSize();
        ResultAtkIconImageSecond.SetNativeSize();
    }

    public string GetDamageText (int Type, int Level)
    {
        if (Type.Equals (StunBossIndex))
        {
            // The stun boss shows its value as seconds, the others as a percentage by multiplying
            // by 100; level 0 shows ---- in either case.
            return Level.Equals (0) ? "----" : string.Format ("{0}sec", GetDamageByLevel (Level, Type));
        }
        else
        {
            return Level.Equals (0) ? "----" : string.Format ("{0}%", GetDamageByLevel (Level, Type) * 100f);
        }
    }

    public string GetTimeText (int Type, int Level)
    {
        return Level.Equals (0) ? "----" : string.Format ("{0}sec", GetTimeByLevel (Level, Type));
    }

    void OnDungeonToHomeStart ()
    {
        SetResult (false);
    }

    public void SetResult (bool tru)
    {
        UIBox.DOKill (false);
        ResultUIButton.enabled = tru;

        // The heads and glow backgrounds follow isSuccess rather than tru, so they stay hidden
        // whenever the last fight did not succeed.
        SetAllHead (isSuccess, GetCurrentBossIndex());

        if (tru) {
            ResultPanel.gameObject.SetActive (true);

            // Drops from y 1800 to 75 with a bounce after a 1.25 s delay; the closing path lifts
            // it to 2500 and deactivates the panel once that tween ends.
            UIBox.anchoredPosition = new Vector2(0f, 1800f);
            UIBox.DOAnchorPosY (75f, 1f).SetEase (Ease.OutBounce).SetDelay (1.25f);
        }
        else {
            UIBox.DOAnchorPosY (2500f, 1f).SetEase (Ease.InBack).OnComplete (() => {
                ResultPanel.gameObject.SetActive (false);
            });
        }
    }

    /// <summary>
    /// Types 0 and 1 give 0.25 plus 0.05 per level above 1, and the stun type gives 2 plus 1 per
    /// level above 1, so level 4 gives 0.40 or 5; any other type gives 0.
    /// </summary>
    public float GetDamage (int index)
    {
        float DMG = 0f;
        int level = GetLevel (index);

        switch (index)
        {
            case 0:
                float add1 = (level * 0.05f) - 0.05f;
                DMG = 0.25f + add1;
                break;

            case 1:
                float add2 = (level * 0.05f) - 0.05f;
                DMG = 0.25f + add2;
                break;

            case StunBossIndex:
                float add3 = (level * 1f) - 1f;
                DMG = 2f + add3;
                break;
        }

        return DMG;
    }

    float GetDamageByLevel (int level, int typeIndex)
    {
        float DMG = 0f;

        switch (typeIndex)
        {
            case 0:
                float add1 = (level * 0.05f) - 0.05f;
                DMG = 0.25f + add1;
                break;

            case 1:
                float add2 = (level * 0.05f) - 0.05f;
                DMG = 0.25f + add2;
                break;

            case StunBossIndex:
                float add3 = (level * 1f) - 1f;
                DMG = 2f + add3;
                break;
        }

        return DMG;
    }

    float GetTimeByLevel (int level, int typeIndex)
    {
        float time = 0f;

        float defTime = 10f;
        float minTime = 1f;

        float minusTime = 0.5f;

        // Starts at 10 and drops 0.5 per level above 1, clamped at 1: level 1 gives 10, level 19
        // gives 1, and level 20 would give 0.5 but is raised to 1; the type argument is not used.
        time = defTime - (level * minusTime) + minusTime;


        if (time < minTime)
        {
            time = minTime;
        }

        return time;
    }

    int GetLevel (int TypeIndex)
    {
        return DataManager.PET_Levels[TypeIndex];
    }

    /// <summary>
    /// Same formula as GetTimeByLevel, applied to the stored level of the given type.
    /// </summary>
    public float GetTime (int index)
    {
        float time = 0f;

        float defTime = 10f;
        float minTime = 1f;

        float minusTime = 0.5f;

        int level = GetLevel (index);
        time = defTime - (level * minusTime) + minusTime;


        if (time < minTime)
        {
            time = minTime;
        }

        return time;
    }

    void SetAllHead (bool isSuccess, int index)
    {
        if (isSuccess) {
            for (int i = 0; i < PetHeads.Length; i++) {

                // On success only the current boss's head shows and every glow background is
                // switched on; otherwise all of them are hidden.
                PetHeads[i].gameObject.SetActive (i.Equals (index));
            }

            for (int i = 0; i < brightBg.Length; i++) {
                brightBg[i].gameObject.SetActive (true);
            }
        }
        else {
            for (int i = 0; i < PetHeads.Length; i++) {

                PetHeads[i].gameObject.SetActive (false);
            }

            for (int i = 0; i < brightBg.Length; i++) {
                brightBg[i].gameObject.SetActive (false);
            }
        }
    }
}
