/*
 * Drives the game's on-screen display: it writes gold, diamond, potion, supply and stage values
 * into text fields, flashes and resizes those fields on gains or refused purchases, and greys out
 * purchase buttons the player cannot afford. It also runs DOTween sequences for the dungeon entry
 * and return fades, the totem skill animations and the sliding bottom panel, and it fires
 * GameManager events and skill effects from tween callbacks so game events follow the visuals.
 * Awake sets the static Instance and caches default font sizes before Start's Init refreshes every
 * display. Escape toggles a quit panel that pauses the game by setting Time.timeScale to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;


public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no check for an existing value, so a UIManager that awakes later
    /// replaces it.
    /// </summary>
    public static UIManager Instance;

    /// <summary>
    /// Indexed in step with GetGoldCost: element 0 costs a fixed 1000, and element i costs
    /// UpgradeManager's CurrentRaceCosts[i - 1].
    /// </summary>
    public ButtonEnable[] GoldButtons;
    /// <summary>
    /// Indexed in step with GetDiaCost; elements 15 and 16 get the sold-out handling in
    /// CheckDiaButton.
    /// </summary>
    public ButtonEnable[] DiaButtons;

    public float PanelEnableDurationTime = 0.38f;
    public float PanelDisableDurationTime = 0.25f;

    public Text CoinText;
    public Text DiaText;
    public Text PotionText;
    public Text IngameStageText;
    public Text SupplyText;
    public Text BossStageText;

    [Header("Join Dungeon")]
    public Graphic JoinDungeonImageBG;
    public Graphic[] JoinDungeonImages;

    [Header("IN__GAME___TOGGLES")]
    public NoticeBox NoticeBox;
    public Image DownBoxImage;

    /// <summary>
    /// Bottom box height while the panel is down. DoPanelUp snaps to this value before it grows the
    /// box to DownBoxEnableDeltaY, so every raise starts from the same height.
    /// </summary>
    private float DownBoxDisableDeltaY = 1324f;
    private float TotemBoxDisablePosY = 297f;
    private float MainCamEanbleY = -4f;

    private float DownBoxEnableDeltaY = 1821f;
    private float TotemBoxEnablePosY = 770f;

    /// <summary>
    /// Captured in Awake. Every pulse tween shrinks back to these sizes, and each pulse resets to
    /// them before growing.
    /// </summary>
    private int DefaultCoinFontSize;
    private int DefaultDiaFontSize;
    private int DefaultPotionFontSize;
    private int DefaultSupplyFontSize;

    [Header("DoSize Up")]
    public RectTransform DownBoxRect;
    public RectTransform TotemBoxImage;

    public Transform mainCamera;
    private float MainCamDisableY;

    public bool PanelIsUp;

    public Color DiaEnableColor;
    public Color DiaDisableColor;
    public Color GoldEnableColor;
    public Color GoldDisableColor;

    public Color TextDisableColor;

    [Header("When Do User Skills")]
    public Transform UserSkillBoxHead;
    public Image BackGroundImage;
    public UserSkills[] userSkillsBox;
    public bool quitPanelIsOn;

    /// <summary>
    /// Shared by the banner slides, the backdrop fade halves and the totem drop. The drop waits 1.1
    /// times this value (0.66 s), so it begins just after the banners meet at 0.6 s.
    /// </summary>
    private float AnimationTime = 0.6f;
    /// <summary>
    /// Off-screen X positions: the top banner starts at LeftMax and leaves toward RightMax, and the
    /// bottom banner does the reverse.
    /// </summary>
    private float RightMax = 900f;
    private float LeftMax = -900f;
    /// <summary>
    /// Totem Y path: it starts at TotemStart, drops to TotemEnd, then flies to TotemUpEnd before
    /// its box is hidden.
    /// </summary>
    private float TotemStart = 700f;
    private float TotemEnd = 100f;
    private float TotemUpEnd = 1000f;

    /// <summary>
    /// While true, Update ignores Escape, so the quit panel cannot be toggled from the keyboard.
    /// </summary>
    public bool AntiKeyDown;

    public RectTransform QuitPanel;

    /// <summary>
    /// Time scale that was in effect when the quit panel opened; closing the panel writes it back.
    /// </summary>
    private float savedTimeScale;

    public Vector2 SkillSpawnPos;

    private void Awake()
    {
        Instance = this;

        // These are read before any pulse tween has run, so they hold the sizes set on the
        // components.
        DefaultCoinFontSize = CoinText.fontSize;
        DefaultDiaFontSize = DiaText.fontSize;
        DefaultPotionFontSize = PotionText.fontSize;
        DefaultSupplyFontSize = SupplyText.fontSize;

        BossStageText.gameObject.SetActive(false);

        // The return-home fade runs whenever GameManager raises OnDungeonToHomeStart.
        GameManager.OnDungeonToHomeStart += OnDungeonToHomeStart;
    }
    private void Start()
    {
        Init();
    }
    private void Init()
    {
        // The background's alpha is set to 0 here, so the DOFade(1f) in DoJoinDungeon rises from
        // transparent.
        JoinDungeonImageBG.gameObject.SetActive(false);
        JoinDungeonImageBG.enabled = false;
        JoinDungeonImageBG.color = Color.clear;

        for (int i = 0; i < JoinDungeonImages.Length; i++)
        {
            JoinDungeonImages[i].enabled = false;
            JoinDungeonImages[i].color = MixManager.Instance.WhiteClearColor;
        }

        // Index 0 rewrites each counter from DataManager without the colour flash.
        OnGetCoin(0, 0);
        OnGetDia(0, 0);
        OnGetPotion(0, 0);
        SetStageText();
        CheckAllGoldPurchaseButtons();
        CheckAllDiamondPurchaseButtons();
        SetUserSkillBox(false);

        SetDoubleCoinNoADSImage();
    }

    /// <summary>
    /// Sets the boss type and stops fighting, then fades the overlay in over 2 s, holds it for 2 s
    /// and fades it out over 1 s. The background tween fires OnJoinDungeon at full opacity (t = 2
    /// s), OnDungeonFightInit when the fade-out begins (t = 4 s) and OnDungeonFightStart when it
    /// ends (t = 5 s). Both setup events therefore happen while the overlay covers the scene.
    /// </summary>
    public void DoJoinDungeon(int bosstypeIndex)
    {
        DungeonManager.Instance.CurrentPetBossType = (PetType)bosstypeIndex;
        FightManager.Instance.StartFight = false;
        JoinDungeonImageBG.gameObject.SetActive(true);
        for (int i = 0; i < JoinDungeonImages.Length; i++)
        {
            // Each closure needs its own copy of i; capturing the loop variable would leave every
            // callback reading i == Length and indexing past the array.
            int index = i;
            JoinDungeonImages[index].enabled = true;
            JoinDungeonImages[index].DOFade(1f, 2f)
                .OnComplete(() =>
                {
                    JoinDungeonImages[index].DOFade(0f, 1f).SetDelay(2f)
                    .OnComplete(() =>
                    {
                        JoinDungeonImages[index].enabled = false;
                    });
                });
        }
        JoinDungeonImageBG.enabled = true;
        JoinDungeonImageBG.DOFade(1f, 2f).OnComplete(() =>
        {
            GameManager.OnJoinDungeon();

            JoinDungeonImageBG.DOFade(0f, 1f).SetDelay(2f)
            .OnStart(() =>
            {
                GameManager.OnDungeonFightInit();
            })
            .OnComplete(() =>
            {
                JoinDungeonImageBG.enabled = false;
                GameManager.OnDungeonFightStart();
            });
        });

    }
    /// <summary>
    /// Uses the same 2 s in, 2 s hold, 1 s out timing as DoJoinDungeon, but fires only
    /// OnDungeonToHomeFin, at full opacity. The background Graphic is disabled afterwards, while
    /// its GameObject stays active.
    /// </summary>
    public void OnDungeonToHomeStart()
    {
        JoinDungeonImageBG.gameObject.SetActive(true);
        for (int i = 0; i < JoinDungeonImages.Length; i++)
        {
            int index = i;
            JoinDungeonImages[index].enabled = true;
            JoinDungeonImages[index].DOFade(1f, 2f)
                .OnComplete(() =>
                {
                    JoinDungeonImages[index].DOFade(0f, 1f).SetDelay(2f)
                    .OnComplete(() =>
                    {
                        JoinDungeonImages[index].enabled = false;
                    });
                });
        }
        JoinDungeonImageBG.enabled = true;
        JoinDungeonImageBG.DOFade(1f, 2f).OnComplete(() =>
        {
            GameManager.OnDungeonToHomeFin();

            JoinDungeonImageBG.DOFade(0f, 1f).SetDelay(2f)
            .OnComplete(() =>
            {
                JoinDungeonImageBG.enabled = false;
            });
        });
    }

    public void DoQuit()
    {
        Application.Quit();

    }


    private void Update()
    {
        if (AntiKeyDown)
            return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SetQuitPanel(!quitPanelIsOn);
        }
    }

    /// <summary>
    /// Opening stores the current Time.timeScale and sets it to 0; closing writes the stored value
    /// back. quitPanelIsOn records the state so Escape can flip it.
    /// </summary>
    public void SetQuitPanel(bool tru)
    {
        QuitPanel.gameObject.SetActive(tru);

        if (tru)
        {
            quitPanelIsOn = true;
            savedTimeScale = Time.timeScale;
            Time.timeScale = 0f;
        }
        else
        {
            quitPanelIsOn = false;
            Time.timeScale = savedTimeScale;
        }
    }

    public void SetUserSkillBox(bool tru)
    {
        UserSkillBoxHead.gameObject.SetActive(tru);
    }

    /// <summary>
    /// Plays the totem skill for userSkillsBox[index]. Running tweens are killed and every box is
    /// hidden first, so a repeat press restarts cleanly. With AnimationTime at 0.6, the banners
    /// meet at 0.6 s and exit by 1.2 s, and the backdrop reaches 0.7 alpha and returns by 1.2 s.
    /// The totem drops from 0.66 s to 1.26 s, then the effect applies and the totem exits 0.05 s
    /// later over 0.4 s.
    /// </summary>
    public void DoUserSkill(int index)
    {
        SetUserSkillBox(true);

        BackGroundImage.DOKill();
        // A zero-duration fade sets alpha 0 at once, so the backdrop pulse always starts from
        // transparent.
        BackGroundImage.DOFade(0f, 0f);

        for (int i = 0; i < userSkillsBox.Length; i++)
        {
            userSkillsBox[i].myRect.gameObject.SetActive(false);
        }

        UserSkills userSkills = userSkillsBox[index];

        RectTransform TR = userSkills.TopImage.rectTransform;
        RectTransform BR = userSkills.BottomImage.rectTransform;
        RectTransform Totem = userSkills.TotemImage;

        TR.DOKill();
        BR.DOKill();
        Totem.DOKill();

        userSkills.myRect.gameObject.SetActive(true);

        TR.anchoredPosition = new Vector2(LeftMax, TR.anchoredPosition.y);
        BR.anchoredPosition = new Vector2(RightMax, BR.anchoredPosition.y);
        Totem.anchoredPosition = new Vector2(Totem.anchoredPosition.x, TotemStart);

        BackGroundImage.DOFade(0.7f, AnimationTime).OnComplete(() =>
        {
            BackGroundImage.DOFade(0f, AnimationTime);
        });

        // Skill 1 heals as soon as the animation starts, not when the totem lands; its case in the
        // switch below does nothing.
        if (index.Equals(1))
        {
            ParticleManager.Instance.Particle_OnUsedTotem(SkillSpawnPos, 1);
            UserSkill_2_DoHealAll();

        }

        Totem.DOAnchorPosY(TotemEnd, AnimationTime).SetDelay(AnimationTime * 1.1f).SetEase(Ease.OutBack)
            .OnStart(() =>
            {
                SoundManager.Instacne.UserSkill_WadDrop();
            })
            .OnComplete(() =>
                {
                    SoundManager.Instacne.UserSkill_WadUp();

                    // Effects for skills 0, 2 and 3 apply when the totem lands. Skill 0 first
                    // spawns particles at the boss head's position.
                    switch (index)
                    {
                        case 0:
                            Vector2 SpawnP = FightManager.Instance.BossHeadObj.myTransform.position;
                            ParticleManager.Instance.Particle_OnUsedTotem(SpawnP, 0);
                            ParticleManager.Instance.SpawnSkillP_8_Poof(SpawnP);
                            UserSkill_1_DoAttackAll();
                            break;
                        case 1:
                            break;
                        case 2:
                            UserSkill_3_GetBuffAtk();
                            break;
                        case 3:
                            UserSkill_4_GetBuffSpd();
                            break;
                    }

                    Totem.DOAnchorPosY(TotemUpEnd, 0.4f).SetDelay(0.05f).SetEase(Ease.InQuint).OnComplete(() =>
                    {
                        userSkills.myRect.gameObject.SetActive(false);
                    });
                });

        SoundManager.Instacne.UserSkill_TextMove();
        TR.DOAnchorPosX(0f, AnimationTime).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            TR.DOAnchorPosX(RightMax, AnimationTime).SetEase(Ease.InQuint);
        });
        BR.DOAnchorPosX(0f, AnimationTime).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            BR.DOAnchorPosX(LeftMax, AnimationTime).SetEase(Ease.InQuint);
        });
    }
    /// <summary>
    /// Sums CurrentDamage over all spawned monsters and scales it by 0.8. Monsters dealing 50 and
    /// 30 give 80 × 0.8 = 64; with no monsters the result is 0.
    /// </summary>
    private float UserSkill_1_SkillDamage()
    {
        float f = 0f;
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            f += MixManager.Instance.CurrentSpawnedMonster[i].CurrentDamage;
        }
        return f * 0.8f;
    }
    /// <summary>
    /// Every skill effect returns early when no fight is running, so outside a fight only the
    /// animation plays. Each boss mob takes the summed damage, credited to a random spawned
    /// monster. The loop walks backward, so if TakeDamage removes a mob from bossMobList, the
    /// remaining mobs are still reached.
    /// </summary>
    private void UserSkill_1_DoAttackAll()
    {
        if (!FightManager.Instance.StartFight)
            return;

        LivingEntity attackEntity = FightManager.Instance.GetRandomMonster().GetComponent<LivingEntity>();
        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0; i--)
        {
            FightManager.Instance.bossMobList[i].TakeDamage(attackEntity, UserSkill_1_SkillDamage(), 2);
        }
    }

    /// <summary>
    /// Heals each spawned monster by half its TempMaxHealth, rounded; 75 gives Mathf.Round(37.5) =
    /// 38.
    /// </summary>
    private void UserSkill_2_DoHealAll()
    {
        if (!FightManager.Instance.StartFight)
            return;

        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            float f = Mathf.Round(MixManager.Instance.CurrentSpawnedMonster[i].TempMaxHealth * 0.5f);
            MixManager.Instance.CurrentSpawnedMonster[i].GetHeal(f);
        }
    }
    private float UserSkill_3_GetBuffTime()
    {
        return 100f;
    }
    /// <summary>
    /// Applies GetBuffAtk to every spawned monster with the fixed duration of 100 from
    /// UserSkill_3_GetBuffTime.
    /// </summary>
    private void UserSkill_3_GetBuffAtk()
    {
        if (!FightManager.Instance.StartFight)
            return;

        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            MixManager.Instance.CurrentSpawnedMonster[i].GetBuffAtk(UserSkill_3_GetBuffTime());
        }
    }
    private float UserSkill_4_GetBuffTime()
    {
        return 100f;
    }
    private void UserSkill_4_GetBuffSpd()
    {
        if (!FightManager.Instance.StartFight)
            return;

        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            MixManager.Instance.CurrentSpawnedMonster[i].GetBuffSpd(UserSkill_4_GetBuffTime());
        }
    }

    public void SetStageText()
    {
        // The stored stage is zero-based and shown one-based, so stage 0 displays as 1.
        IngameStageText.text = string.Format("{0}", DataManager.CurrentStage + 1);
    }
    public void SetDungeonStageText(int stage)
    {
        // Dungeon stage is shown one-based with a prefix, so 4 displays as LV 5.
        IngameStageText.text = string.Format("LV {0}", stage + 1);
    }
    /// <summary>
    /// Hiding the label leaves its previous text, so the next SetDungeonText or boss call sets the
    /// text it needs.
    /// </summary>
    public void SetBossText(bool isBossStage)
    {
        BossStageText.gameObject.SetActive(isBossStage);
        if (isBossStage)
        {
            BossStageText.text = "BOSS";
        }
    }
    public void SetDungeonText()
    {
        BossStageText.text = "DUNGEON";
        BossStageText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Index 0 gives no flash, 1 flashes yellow, and any other value flashes red. The text always
    /// comes from DataManager.GOLD, so callers must update the stored value before calling.
    /// </summary>
    public void OnGetCoin(int index, int pow)
    {
        if (index != 0)
        {
            bool isPlus = index.Equals(1);
            DoAnimationText(CoinText, isPlus);
        }
        CoinText.text = string.Format("{0}", DataManager.GOLD);
    }
    public void OnGetDia(int index, int pow)
    {
        if (index != 0)
        {
            bool isPlus = index.Equals(1);
            DoAnimationText(DiaText, isPlus);
        }
        DiaText.text = string.Format("{0}", DataManager.Diamonds);
    }
    public void OnGetPotion(int index, int pow)
    {
        if (index != 0)
        {
            bool isPlus = index.Equals(1);
            DoAnimationText(PotionText, isPlus);
        }
        PotionText.text = string.Format("{0}", DataManager.Potion);
    }

    private float aniDurationTime = 0.2f;

    /// <summary>
    /// Sets the flash colour at once, then eases it back to white over 0.4 s. SetUpdate(true) runs
    /// the tween on unscaled time, so it still plays while the quit panel holds the time scale at
    /// 0.
    /// </summary>
    private void DoAnimationText(Text txt, bool isPlus)
    {
        txt.DOKill();
        txt.color = isPlus ? Color.yellow : Color.red;
        txt.DOColor(Color.white, aniDurationTime * 2).SetUpdate(true);
    }

    private float InvideDuration = 0.4f;
    private float InvideHalfDuration = 0.2f;
    private int FontOffset = 10;

    /// <summary>
    /// Pulses the supply text. The colour goes to green and back over 0.8 s as two 0.4 s yoyo
    /// loops, while the font grows by FontOffset over 0.2 s and shrinks over another 0.2 s. It runs
    /// on unscaled time, and colour and size are reset first so each pulse starts from the default
    /// look.
    /// </summary>
    public void OnInvideComplete()
    {
        SupplyText.DOKill();
        SupplyText.color = Color.white;
        SupplyText.fontSize = DefaultSupplyFontSize;

        int Offset = DefaultSupplyFontSize + FontOffset;

        SupplyText.DOColor(Color.green, InvideDuration).SetLoops(2, LoopType.Yoyo).SetUpdate(true);

        DOTween.To(() => SupplyText.fontSize, (x) => SupplyText.fontSize = x, Offset, InvideHalfDuration).SetUpdate(true)
            .OnComplete(() =>
            {
                DOTween.To(() => SupplyText.fontSize, (x) => SupplyText.fontSize = x, DefaultSupplyFontSize, InvideHalfDuration).SetUpdate(true);
            });
    }

    /// <summary>
    /// Plays the same pulse with the colour given by the caller and the denied sound. The colour
    /// yoyos at 0.2 s each way and the size moves 0.1 s each way. It runs on scaled time, so it
    /// freezes while the game is paused.
    /// </summary>
    public void SupplyDenied(Color col)
    {
        SupplyText.DOKill();
        SupplyText.color = Color.white;
        SupplyText.fontSize = DefaultSupplyFontSize;

        SoundManager.Instacne.OnDenied();

        int Offset = DefaultSupplyFontSize + FontOffset;

        SupplyText.DOColor(col, duration).SetLoops(2, LoopType.Yoyo);

        DOTween.To(() => SupplyText.fontSize, (x) => SupplyText.fontSize = x, Offset, halfDuration)
            .OnComplete(() =>
        {
            DOTween.To(() => SupplyText.fontSize, (x) => SupplyText.fontSize = x, DefaultSupplyFontSize, halfDuration);
        });
    }
    /// <summary>
    /// Timings shared by every denied pulse below.
    /// </summary>
    private float duration = 0.2f;
    private float halfDuration = 0.1f;

    /// <summary>
    /// Red denied pulse on the coin counter, built the same way as SupplyDenied; DiaDenied and
    /// PotionDenied repeat the pattern on their own texts and default sizes.
    /// </summary>
    public void CoinDenied()
    {
        CoinText.DOKill();
        CoinText.color = Color.white;
        CoinText.fontSize = DefaultCoinFontSize;

        SoundManager.Instacne.OnDenied();

        int Offset = DefaultCoinFontSize + FontOffset;

        CoinText.DOColor(Color.red, duration).SetLoops(2, LoopType.Yoyo);

        DOTween.To(() => CoinText.fontSize, (x) => CoinText.fontSize = x, Offset, halfDuration)
            .OnComplete(() =>
            {
                DOTween.To(() => CoinText.fontSize, (x) => CoinText.fontSize = x, DefaultCoinFontSize, halfDuration);
            });
    }
    public void DiaDenied()
    {
        DiaText.DOKill();
        DiaText.color = Color.white;
        DiaText.fontSize = DefaultDiaFontSize;

        SoundManager.Instacne.OnDenied();

        int Offset = DefaultDiaFontSize + FontOffset;

        DiaText.DOColor(Color.red, duration).SetLoops(2, LoopType.Yoyo);

        DOTween.To(() => DiaText.fontSize, (x) => DiaText.fontSize = x, Offset, halfDuration)
            .OnComplete(() =>
            {
                DOTween.To(() => DiaText.fontSize, (x) => DiaText.fontSize = x, DefaultDiaFontSize, halfDuration);
            });
    }
    public void PotionDenied()
    {
        PotionText.DOKill();
        PotionText.color = Color.white;
        PotionText.fontSize = DefaultPotionFontSize;

        SoundManager.Instacne.OnDenied();

        int Offset = DefaultPotionFontSize + FontOffset;

        PotionText.DOColor(Color.red, duration).SetLoops(2, LoopType.Yoyo);

        DOTween.To(() => PotionText.fontSize, (x) => PotionText.fontSize = x, Offset, halfDuration)
            .OnComplete(() =>
            {
                DOTween.To(() => PotionText.fontSize, (x) => PotionText.fontSize = x, DefaultPotionFontSize, halfDuration);
            });
    }

    public void SetSupplyText()
    {
        // Shows current over maximum supply, for example 3 / 10.
        SupplyText.text = string.Format("{0} / {1}", DataManager.CurrentSupplyCount, DataManager.MaxSupplyCount);
    }

    public Image NoadsDoubleCoinImage;
    public void SetDoubleCoinNoADSImage()
    {
        // The double-coin image is visible only while DataManager.NOADS is true.
        NoadsDoubleCoinImage.gameObject.SetActive(DataManager.NOADS);
    }
    
    /// <summary>
    /// Does nothing when the panel is already up. It stops the panel tweens and snaps the box and
    /// totem to their down values with zero-duration tweens. Then, over 0.38 s, it grows the box
    /// from 1324 to 1821, lifts the totem from Y 297 to 770 and moves the camera to Y -4. Because
    /// of the snap, a raise that interrupts a lowering still follows the full path.
    /// </summary>
    public void DoPanelUp()
    {
        if (PanelIsUp)
            return;

        CoinAnimationManager.Instance.SetInstanceGet();

        PanelIsUp = true;

        DoKillAll();

        DownBoxRect.DOSizeDelta(new Vector2(DownBoxRect.sizeDelta.x, DownBoxDisableDeltaY), 0f);
        TotemBoxImage.DOAnchorPosY(TotemBoxDisablePosY, 0f);
        mainCamera.DOMoveY(MainCamEanbleY, PanelEnableDurationTime);

        DownBoxRect.DOSizeDelta(new Vector2(DownBoxRect.sizeDelta.x, DownBoxEnableDeltaY), PanelEnableDurationTime);
        TotemBoxImage.DOAnchorPosY(TotemBoxEnablePosY, PanelEnableDurationTime);

    }
    /// <summary>
    /// Does nothing when the panel is already down. Otherwise it animates the camera, box and totem
    /// back to their down values over 0.25 s, starting from wherever any interrupted tweens left
    /// them.
    /// </summary>
    public void DoPanelDown()
    {
        if (!PanelIsUp)
            return;

        DoKillAll();
        PanelIsUp = false;

        mainCamera.DOMoveY(MainCamDisableY, PanelDisableDurationTime);

        DownBoxRect.DOSizeDelta(new Vector2(DownBoxRect.sizeDelta.x, DownBoxDisableDeltaY), PanelDisableDurationTime);
        TotemBoxImage.DOAnchorPosY(TotemBoxDisablePosY, PanelDisableDurationTime);
    }

    /// <summary>
    /// Stops raise and lower tweens on the same targets, so the two never run against each other.
    /// </summary>
    private void DoKillAll()
    {
        DownBoxImage.DOKill();
        DownBoxRect.DOKill();
        TotemBoxImage.DOKill();
        mainCamera.DOKill();
    }

    public void CheckAllGoldPurchaseButtons()
    {
        for (int i = 0; i < GoldButtons.Length; i++)
        {
            CheckGoldButton(i, GoldButtons[i]);
        }
    }
    /// <summary>
    /// The button is enabled when gold covers the cost, and an exact match counts: 1000 gold
    /// enables slot 0. Only btn.enabled changes; the disabled look comes from swapping the button,
    /// cost and icon colours.
    /// </summary>
    public void CheckGoldButton(int index, ButtonEnable btnMenu)
    {
        bool btnEnable = DataManager.GOLD >= GetGoldCost(index);

        btnMenu.btn.enabled = btnEnable;
        btnMenu.ButtonImage.color = btnEnable ? GoldEnableColor : GoldDisableColor;
        btnMenu.CostText.color = btnEnable ? Color.white : TextDisableColor;
        btnMenu.IconImage.color = btnEnable ? Color.white : TextDisableColor;
    }

    /// <summary>
    /// Slot 0 has a fixed price of 1000; slot i reads CurrentRaceCosts[i - 1], so slot 1 uses
    /// element 0.
    /// </summary>
    private int GetGoldCost(int i)
    {
        int f = 0;

        if (i.Equals(0))
        {
            f = 1000;
        }
        else
        {
            f = UpgradeManager.Instance.CurrentRaceCosts[i - 1];
        }

        return f;
    }

    public void CheckAllDiamondPurchaseButtons()
    {
        for (int i = 0; i < DiaButtons.Length; i++)
        {
            CheckDiaButton(i, DiaButtons[i]);
        }
    }
    /// <summary>
    /// Slots 15 and 16 are one-time packages. Once PACKAGE_2 or PACKAGE_3 is set, the button stays
    /// disabled whatever the diamond count, its cost text reads SOLD OUT at X 390 and its icon is
    /// hidden. Until then, the price shows at X 463.
    /// </summary>
    public void CheckDiaButton(int index, ButtonEnable btnMenu)
    {
        bool btnEnable = DataManager.Diamonds >= GetDiaCost(index);


        if (index.Equals(15))
        {
            if (DataManager.PACKAGE_2)
                btnEnable = false;

            btnMenu.CostText.text = DataManager.PACKAGE_2 ? "SOLD OUT" : GetDiaCost(index).ToString();
            btnMenu.CostText.rectTransform.DOAnchorPosX(DataManager.PACKAGE_2 ? 390f : 463f, 0f);
            
            btnMenu.IconImage.enabled = !DataManager.PACKAGE_2;
            btnMenu.IconImage.color = DataManager.PACKAGE_2 ? Color.white : btnEnable ? Color.white : TextDisableColor;
            
        }
        else if (index.Equals(16))
        {
            if (DataManager.PACKAGE_3)
                btnEnable = false;

            btnMenu.CostText.text = DataManager.PACKAGE_3 ? "SOLD OUT" : GetDiaCost(index).ToString();
            btnMenu.CostText.rectTransform.DOAnchorPosX(DataManager.PACKAGE_3 ? 390f : 463f, 0f);

            btnMenu.IconImage.enabled = !DataManager.PACKAGE_3;
            btnMenu.IconImage.color = DataManager.PACKAGE_3 ? Color.white : btnEnable ? Color.white : TextDisableColor;
        }
        else
        {
            btnMenu.IconImage.color = btnEnable ? Color.white : TextDisableColor;
        }

        btnMenu.btn.enabled = btnEnable;
        btnMenu.ButtonImage.color = btnEnable ? DiaEnableColor : DiaDisableColor;
        btnMenu.CostText.color = btnEnable ? Color.white : TextDisableColor;
    }
    /// <summary>
    /// Indices below 17 take their price from TotemManager; any higher index costs a fixed 300.
    /// </summary>
    private int GetDiaCost(int i)
    {
        if (i < 17)
        {
            return TotemManager.Instance.GetCurrentDiaCost(i);
        }

        return 300;
    }
}
