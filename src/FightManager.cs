/*
 * Runs an automatic battle between the player's monsters, read from MixManager, and the enemies in
 * bossMobList, along with the HP gauges and the sliding head markers that show the battle. Awake
 * registers the singleton and hooks GameManager events. Start picks a background and, 0.1 s later,
 * spawns the enemies for the saved stage. While StartFight is true and needWating is false, Update
 * checks each frame whether one side is wiped out. In a normal fight DelayReset then animates the
 * transition, raises GameManager.OnResetFight (handled here to move the stage up or down) and
 * spawns the next wave, whose head tween reopens the fight; in a dungeon fight the result goes to
 * DungeonManager through OnDungeonFightFinished.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using EZ_Pooling;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System.Linq;
using UnityEngine.Events;

public class FightManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so every static access reaches the last FightManager to wake.
    /// </summary>
    public static FightManager Instance;//싱글턴
    [Header("Stage Information")]
    public Transform[] BackGrounds;
    public DungeonBackGround DungeonBackGround;
    public Color[] BackGroundColors;
    /// <summary>
    /// Entries are added or removed only through AddOnBossList and RemoveOnBossList, and emptied by
    /// Clear in DespawnAllBoss; the spawn methods here do not add their enemies directly. Win and
    /// loss checks, gauges and targeting all read this list.
    /// </summary>
    public List<Boss> bossMobList = new List<Boss>();
    public CurrentFightMode currentFightMode;

    //Boss Objs
    [Space(15)]
    [Header("MobArrays")]
    public Transform[] NormalEnemyObjs;
    public Transform[] MiddleBossObjs;
    public Transform[] BossObjs;
    public Transform[] BigBossObjs;
    public Transform[] DungeonBossObjs;
    public bool StartFight = false;
    /// <summary>
    /// Static result of the last normal fight. DelayReset writes it before raising OnResetFight,
    /// which reads it to decide whether the stage goes up or down.
    /// </summary>
    public static bool isSuccess = false;
    [HideInInspector]
    public int CurrentClearReward = 0;

    #region//Gage
    /// <summary>
    /// Player-side totals summed from the spawned monsters' health and TempMaxHealth;
    /// ResetAllHPValues puts them back to 1.
    /// </summary>
    float MaxHP = 1.0f;
    float CurrentHP = 1.0f;

    /// <summary>
    /// Enemy-side totals. BossReceiveDamage lowers BossCurrentHP step by step, and
    /// CheckAndSetEnemyHPGage replaces both with fresh sums.
    /// </summary>
    float BossMaxHP = 1.0f;
    float BossCurrentHP = 1.0f;

    public Image Player_HPGage;
    public Image Enemy_HPGage;
    /// <summary>
    /// Handles to the fill-amount tweens. These tweens are built with DOTween.To and carry no
    /// target, so killing tweens by the Image does not stop them; they are killed through these
    /// handles instead.
    /// </summary>
    Tween playerFillTween, enemyFillTween;
    #endregion

    #region//Columns
    [Space(20)]
    [Header("Columns")]
    public Transform SetOffBoxHead;
    public Color[] ColorByRace;

    public Color FightGridOnColor;
    public Color FightGridClearColor;

    public Color FlashDisableColor;

    public Color ConditionDisableColor;
    public Color ConditionEnableColor;
    #endregion

    //Head objs
    public PlayerHead playerHeadObj;
    public EnemyHead BossHeadObj;
    
    /// <summary>
    /// Subscribes to GameManager's static events here, so those events reach this instance only
    /// after Awake has run.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        GameManager.OnResetFight += OnResetFight;
        GameManager.OnRebirth += OnRebirth;

        GameManager.OnJoinDungeon += OnJoinDungeon;
        GameManager.OnDungeonFightStart += OnDungeonFightStart;
        GameManager.OnDungeonFightInit += OnDungeonFightInit;
        GameManager.OnDungeonFightFinished += OnDungeonFightFinished;
        GameManager.OnDungeonToHomeFin += OnDungeonToHomeFin;
    }
    /// <summary>
    /// Puts all four totals back to 1, which keeps the Current/Max ratios at 1 until fresh sums
    /// replace them.
    /// </summary>
    void ResetAllHPValues()
    {
        MaxHP = 1.0f;
        CurrentHP = 1.0f;

        BossMaxHP = 1.0f;
        BossCurrentHP = 1.0f;
    }
    /// <summary>
    /// Return from a dungeon: switches back to normal mode, clears every enemy and restarts the
    /// normal flow as Start does, resuming at MaxStage.
    /// </summary>
    void OnDungeonToHomeFin()
    {
        currentFightMode = CurrentFightMode.NORMAL;
        playerHeadObj.myTransform.DOMoveX(9.0f, 1.0f);
        DespawnAllBoss();
        ResetAllHPValues();
        this.StartNormalGame();
    }
    //리바이
    void OnRebirth()
    {
        StartFight = false;
        playerHeadObj.myTransform.DOMoveX(9.0f, 1.0f);

        // DelayReset is started by its string name, so it can be stopped by that name here. This
        // stops a running transition from spawning a wave or raising OnResetFight after the
        // rebirth.
        StopCoroutine("DelayReset");

        GetNewMaps(false, 0);
        DespawnAllBoss();
        // The enemies here come from SpawnBossOnRebirth, which always builds a stage-0 wave.
        StartFightOnRebirth();
    }

    //던전 관련 -------------------------------------------------------
    void OnJoinDungeon()
    {
        // Turns off the Update checks and stops any pending DelayReset before the dungeon setup
        // replaces the current enemies.
        StartFight = false;
        //초기화 작업 시작
        currentFightMode = CurrentFightMode.DUNGEON;

        StopCoroutine("DelayReset");
        DespawnAllBoss();
    }
    /// <summary>
    /// Kills the tweens on both heads, then despawns every tracked enemy through
    /// GameManager.SetDespawn.
    /// </summary>
    void DespawnAllBoss()
    {
        //머리 트윈 종료
        playerHeadObj.myTransform.DOKill();
        BossHeadObj.myTransform.DOKill();

        // Walking backwards keeps the remaining indexes valid if a despawn removes an entry from
        // bossMobList; the Clear afterwards leaves the list empty either way.
        for (int i = bossMobList.Count - 1; i >= 0; i--)
        {
            GameManager.SetDespawn(bossMobList[i].myTransform);
        }
        bossMobList.Clear();
    }
    void OnDungeonFightInit()
    {
        // The pet boss type's enum value also serves as the index into PET_Levels,
        // DungeonBoss_Levels, DungeonBossObjs, DungeonManager.Columns and the dungeon backgrounds.
        int currentDungeonIndex = (int)DungeonManager.Instance.CurrentPetBossType;//던전 종류
        int currentDungeonSelectIndex = DataManager.PET_Levels[currentDungeonIndex];//선택한 던전 스테이지
        
       
        // Places the boss marker at once at its resting x of 9, and slides the player marker in
        // from -5.125 to 3.5 over one second.
        BossHeadObj.myTransform.position = new Vector2(9.0f, BossHeadObj.myTransform.position.y);
        playerHeadObj.myTransform.position = new Vector2(-5.125f, playerHeadObj.myTransform.position.y);
        playerHeadObj.myTransform.DOMoveX(3.5f, 1.0f);

        ResetAllHPValues();

        UIManager.Instance.SetDungeonText();
        UIManager.Instance.SetDungeonStageText(currentDungeonSelectIndex);
        SpawnDungeonBoss(currentDungeonIndex);
        // Spawning first lets this sum include the new boss if it has joined bossMobList. The
        // refill animation that follows ends by summing both sides again.
        CheckAndSetEnemyHPGage();

        RealeaseAllHPGages();
        GetNewMaps(true, currentDungeonIndex);
    }
    void OnDungeonFightStart()
    {
        // The fight resumes only after 0.5 s, which gives the boss time to finish moving.
        StartCoroutine("DelayDungeonFightStart");//보스가 다 움직일때까지 기다림
    }
    IEnumerator DelayDungeonFightStart()
    {
        yield return new WaitForSeconds(0.5f);
        // Clearing needWating here is what lets Update evaluate the dungeon fight.
        StartFight = true;
        needWating = false;
    }

    private void Start()
    {
        this.StartNormalGame();
    }
    public void StartNormalGame()
    {
        GetNewMaps(false, 0);
        // Started by name, like the other coroutines; the 0.1 s delay in DelayStart pushes
        // OnFightStart past this frame.
        StartCoroutine("DelayStart");
    }
    IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(0.1f);
        OnFightStart();
        
    }
    void OnDungeonFightFinished()
    {
        // Stops Update from reporting the dungeon result again.
        StartFight = false;
    }

    /// <summary>
    /// Set by DelayReset while a stage transition runs, which stops Update from starting another.
    /// It is cleared only when a spawn's head tween completes or a dungeon fight starts.
    /// </summary>
    public bool needWating = false;

    private void Update()
    {
        if (needWating)
            return;

        if (StartFight == false)
            return;
        // True if at least one of the player's monsters is alive.
        bool isMonsterAlive = false;//유저가 죽었는지 확인
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            if (MixManager.Instance.CurrentSpawnedMonster[i].isAlive)
            {
                isMonsterAlive = true;
                break;
            }
        }
        // Four outcomes are possible. Player alive and all enemies dead is a win, player dead and
        // an enemy alive is a loss, and both alive or both dead change nothing. An empty
        // bossMobList counts as all enemies dead.
        if (Instance.currentFightMode.Equals(CurrentFightMode.DUNGEON))
        {
            //DungeonCheck
            if (DungeonManager.Instance.CheckedFinish) return;

            if (isMonsterAlive)//몬스터가 살아있으면
            {
                if (!CheckBossIsAlive())//보스는 죽었는지 확인
                {
                    DungeonManager.Instance.isSuccess = true;
                    GameManager.OnDungeonFightFinished();//몬스터가 살아있고 보스가 죽었으면 성공
                }
            }
            else//몬스터가 다 죽었는데
            {
                if (CheckBossIsAlive())//보스가 살아있으면
                {
                    DungeonManager.Instance.isSuccess = false;
                    GameManager.OnDungeonFightFinished();//보스가 살아있고 일반몹이 죽었으면 실패
                }
            }
        }
        else//Normal
        {
            // DelayReset sets needWating before its first yield, so from the next frame Update
            // returns early instead of starting it again.
            if (isMonsterAlive == true)
            {
                //몬스터가 하나라도 살아있다면
                if (CheckBossIsAlive() == false)
                {
                    //보스가 하나도 없다면 성공
                    StartCoroutine("DelayReset", true);
                    return;
                }
            }
            else
            {
                //몬스터가 하나도 없다면
                if (CheckBossIsAlive() == true)
                {
                    //보스가 하나라도 있으면
                    StartCoroutine("DelayReset", false);
                    return;
                }
            }

            //이외에 모든 경우는? 다 무시
        }
    }

    /// <summary>
    /// False for an empty list; true once any tracked enemy has isAlive set.
    /// </summary>
    public bool CheckBossIsAlive()
    {
        bool bossIsAlive = false;
        for (int i = 0; i < bossMobList.Count; i++)
        {
            if (bossMobList[i].isAlive)
            {
                bossIsAlive = true;
                break;
            }
        }
        return bossIsAlive;
    }
    /// <summary>
    /// index is read only for dungeon backgrounds.
    /// </summary>
    public void GetNewMaps(bool isInDungeon, int index)
    {
        if (isInDungeon)
        {
            for (int i = 0; i < BackGrounds.Length; i++)
            {
                BackGrounds[i].gameObject.SetActive(false);
            }
            DungeonBackGround.SetEnable(index);
        }
        else
        {
            DungeonBackGround.gameObject.SetActive(false);
            // Integer Random.Range excludes its upper bound, so selectNum is a valid BackGrounds
            // index. BackGroundColors is read at the same index and needs at least as many
            // entries.
            int selectNum = Random.Range(0, BackGrounds.Length);
            for (int i = 0; i < BackGrounds.Length; i++)
            {
                BackGrounds[i].gameObject.SetActive(i.Equals(selectNum));
            }
            //카메라 컬러도 변경
            Camera.main.backgroundColor = BackGroundColors[selectNum];
        }
    }
    /// <summary>
    /// tru becomes the static isSuccess. On a win the player marker leaves and returns,
    /// OnResetFight advances the stage and a fresh wave slides in. On a loss the marker retreats,
    /// OnResetFight lowers the stage and despawns the enemies, and the wave respawns with the boss
    /// marker held in place.
    /// </summary>
    IEnumerator DelayReset(bool tru)
    {
        needWating = true;

        // If the fight was already stopped, this exits early and leaves needWating true until a
        // later spawn or dungeon start clears it.
        if (StartFight == false)
            yield break;

        StartFight = false;
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            // Cancels whatever each player monster is doing, so nothing keeps acting during the
            // transition.
            MixManager.Instance.CurrentSpawnedMonster[i].DoCancleAll();
        }
        isSuccess = tru;
        // The stage number after this result. Clearing index 9 gives 10, and 10 % 10 == 0 selects
        // the longer boss-clear transition below; that also covers every BigBoss stage, because
        // multiples of 50 are multiples of 10.
        int targetScore = (isSuccess) ? (DataManager.CurrentStage + 1) : (DataManager.CurrentStage);
        playerHeadObj.myTransform.DOKill();
        if (isSuccess)
        {
            if (targetScore % 10 == 0)
            {
                yield return new WaitForSeconds(0.5f);

                SoundManager.Instacne.ClearBoss();
                // The marker exits over fadeInTime (2 s), then jumps back to -5.125 and returns to
                // 3.5 over 1.25 s after a 1.5 s delay.
                playerHeadObj.myTransform.DOMoveX(17.625f, fadeInTime).OnComplete(() =>
                {
                    playerHeadObj.myTransform.position = new Vector2(-5.125f, GameManager.GetCurrentY(playerHeadObj.myTransform, 0.3f));
                    playerHeadObj.myTransform.DOMoveX(3.5f, fadeOutTime * 1.25f).SetDelay(DelayTime * 0.75f);
                });
                UIManager.Instance.NoticeBox.DoNotice(isSuccess, fadeInTime, fadeOutTime, DelayTime);
                // Waits 2 + 2 * 0.75 = 3.5 s, by which time the marker has reached 17.625 and
                // jumped back, before swapping the map and raising OnResetFight.
                yield return new WaitForSeconds(fadeInTime + DelayTime * 0.75f);
                SoundManager.Instacne.OnNextStage();
                GetNewMaps(false, 0);
                GameManager.OnResetFight();
                MixManager.Instance.ReInitAll();
                RealeaseAllHPGages();
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                //성공했으면 게임시작!
                yield return new WaitForSeconds(0.5f);

                SoundManager.Instacne.OnClearNormalStage();
                // Shorter transition: the player marker settles at 3.5 while the boss marker moves
                // out to 17.625, from where SpawnBoss(false) slides it back in.
                playerHeadObj.myTransform.DOMoveX(3.5f, fadeInTime);
                BossHeadObj.myTransform.DOMoveX(17.625f, 0.5f);
                MixManager.Instance.ReInitAll();
                GameManager.OnResetFight();
                RealeaseAllHPGages();

                yield return new WaitForSeconds(1.0f);
            }
        }
        else
        {
            SoundManager.Instacne.OnLosedGame();
            UIManager.Instance.NoticeBox.DoNotice(isSuccess, fadeInTime, fadeOutTime, DelayTime);
            // The stage is lowered in this tween's completion after 2 s, before the 3.5 s wait
            // below ends, so SpawnBoss sees the reduced stage.
            playerHeadObj.myTransform.DOMoveX(-5.125f, fadeInTime).OnComplete(() =>
            {
                // Shows the reward mob only when it is not already on screen.
                if (!RewardActionManager.Instance.MobObjisShowing)
                {
                    RewardActionManager.Instance.DoShowRewardMob();
                }

                playerHeadObj.myTransform.position = new Vector2(-5.125f, GameManager.GetCurrentY(playerHeadObj.myTransform, 0.3f));
                MixManager.Instance.ReInitAll();
                playerHeadObj.myTransform.DOMoveX(3.5f, fadeOutTime * 1.25f).SetDelay(DelayTime * 0.75f);

                GameManager.OnResetFight();//실패! 레벨 원복
            });
            yield return new WaitForSeconds(fadeInTime + DelayTime * 0.75f);
            RealeaseAllHPGages();
        }
        // A loss passes isFailed as true, which keeps the boss marker at 9 instead of sliding it
        // in from 17.625.
        SpawnBoss(isSuccess == false);
    }
    /// <summary>
    /// On victory the player's monsters play DoAnimationBack; otherwise every tracked enemy does.
    /// The last argument is false for the monsters and true for the enemies.
    /// </summary>
    void DoMoveAllCharacters(bool vic, float aniInTime, float aniOutTime, float delay)
    {
        if (vic)
        {
            for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
            {
                MixManager.Instance.CurrentSpawnedMonster[i].DoAnimationBack(aniInTime, delay, aniOutTime, false);
            }
        }
        else
        {
            for (int i = 0; i < bossMobList.Count; i++)
            {
                bossMobList[i].DoAnimationBack(aniInTime, delay, aniOutTime, true);
            }
        }
    }

    /// <summary>
    /// Handler for GameManager.OnResetFight; it uses the static isSuccess set by DelayReset.
    /// </summary>
    void OnResetFight()
    {
        if (isSuccess)
        {
            DataManager.CurrentStage++;
            // MaxStage is raised to one below CurrentStage. With MaxStage 3, clearing stage 4
            // makes CurrentStage 5, and since 3 < 5 MaxStage becomes 4 and is saved. OnFightStart
            // later resumes at MaxStage.
            if (DataManager.MaxStage < DataManager.CurrentStage)
            {
                DataManager.MaxStage = (DataManager.CurrentStage-1);
                DataManager.SaveMaxStage();
            }
            DataManager.SetCoin(true, Instance.CurrentClearReward);//클리어 보상 코인더하기!
        }
        else
        {
            // A loss drops one stage, clamped at 0, and despawns the remaining enemies so that
            // SpawnBoss can rebuild the wave.
            DataManager.CurrentStage--;
            if (DataManager.CurrentStage < 0)
            {
                DataManager.CurrentStage = 0;
            }
            for (int i = bossMobList.Count - 1; i >= 0; i--)
            {
                GameManager.SetDespawn(bossMobList[i].myTransform);
            }
        }
        RebirthManager.Instance.SetMainPanelCostText();
        UIManager.Instance.SetStageText();

        CheckAndSetPlayerHPGage();//HP확인
    }
    private void OnJoinedMainScene()
    {
        StartFight = false;
    }

    /// <summary>
    /// Resumes at the saved MaxStage in normal mode and spawns its wave with the boss marker
    /// sliding in.
    /// </summary>
    void OnFightStart()
    {
        DataManager.CurrentStage = DataManager.MaxStage;
        currentFightMode = CurrentFightMode.NORMAL;
        UIManager.Instance.SetStageText();
        SpawnBoss(false);//일반 스폰타입
        CheckAndSetPlayerHPGage();
    }
    void StartFightOnRebirth()
    {
        // CurrentStage is set to MaxStage for the stage text, while the wave itself is built by
        // SpawnBossOnRebirth at stage 0.
        DataManager.CurrentStage = DataManager.MaxStage;
        UIManager.Instance.SetStageText();
        SpawnBossOnRebirth();
        RealeaseAllHPGages();
    }
    /// <summary>
    /// Same spawn as a rebirth, without touching CurrentStage.
    /// </summary>
    void StartFightOnDungeon()
    {
        UIManager.Instance.SetStageText();
        SpawnBossOnRebirth();
        RealeaseAllHPGages();
    }
    /// <summary>
    /// dmg is not read. The gauge is rebuilt from the monsters' current health values, so it shows
    /// damage only after a monster's health has already changed; the bar then flashes red for 0.5
    /// s.
    /// </summary>
    public void ReceiveDamage(float dmg)
    {
        CheckAndSetPlayerHPGage();
        DoGageColorDuration(Player_HPGage, Color.red, 0.5f);
    }
    /// <summary>
    /// Sums health and TempMaxHealth over every spawned monster, sets the fill to their ratio at
    /// once and repositions both markers. For example, health of 30 and 50 against maxima of 50 and
    /// 50 gives 80 / 100 = 0.8.
    /// </summary>
    public void CheckAndSetPlayerHPGage()
    {
        CurrentHP = 0;
        MaxHP = 0;
        float tempHp = 0f;
        float tempMax = 0f;
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
        {
            tempHp = tempHp + MixManager.Instance.CurrentSpawnedMonster[i].health;
            tempMax = tempMax + MixManager.Instance.CurrentSpawnedMonster[i].TempMaxHealth;
        }
        CurrentHP = tempHp;
        MaxHP = tempMax;
        SetHPTextInstance();
        SetHeadsDistance();
    }
    /// <summary>
    /// Same summation over bossMobList. Setting the fill directly also kills any running enemy fill
    /// tween.
    /// </summary>
    public void CheckAndSetEnemyHPGage()
    {
        float tempEnemyHp = 0f;
        float tempEnemyMax = 0f;
        for (int i = 0; i < Instance.bossMobList.Count; i++)
        {
            tempEnemyHp = tempEnemyHp + Instance.bossMobList[i].health;
            tempEnemyMax = tempEnemyMax + Instance.bossMobList[i].TempMaxHealth;
        }
        BossCurrentHP = tempEnemyHp;
        BossMaxHP = tempEnemyMax;
        SetBossHPTextInstance();
        SetHeadsDistance();
    }
    /// <summary>
    /// Sweeps both bars up to full over 0.4 s of unscaled time and flashes them blue. When the
    /// player bar finishes, both gauges are summed again from real health, so the sweep is only a
    /// visual reset.
    /// </summary>
    public void RealeaseAllHPGages()
    {
        float TweenTime = 0.4f;
        Player_HPGage.DOKill();
        Enemy_HPGage.DOKill();
        playerFillTween?.Kill();
        enemyFillTween?.Kill();
        playerFillTween = DOTween.To(() => Player_HPGage.fillAmount, x => Player_HPGage.fillAmount = x, 1.0f, TweenTime).SetUpdate(true).OnComplete(() =>
        {
            CheckAndSetEnemyHPGage();
            CheckAndSetPlayerHPGage();
        });
        enemyFillTween = DOTween.To(() => Enemy_HPGage.fillAmount, x => Enemy_HPGage.fillAmount = x, 1.0f, TweenTime).SetUpdate(true);
        DoGageColorDuration(Player_HPGage, Color.blue, TweenTime + 0.2f);
        DoGageColorDuration(Enemy_HPGage, Color.blue, TweenTime + 0.2f);
    }
    /// <summary>
    /// The enemy total is updated step by step, unlike the player side. With BossMaxHP 200 and
    /// BossCurrentHP 150, dmg 50 leaves 100 and the bar heads to 0.5. The total can differ from
    /// actual enemy health until CheckAndSetEnemyHPGage sums it again.
    /// </summary>
    public void BossReceiveDamage(float dmg)
    {
        BossCurrentHP = BossCurrentHP - dmg;
        if (BossCurrentHP < 0)
        {
            BossCurrentHP = 0;
        }
        SetHeadsDistance();
        SetBossHPText();
        DoGageColorDuration(Enemy_HPGage, Color.red, 0.5f);
    }

    /// <summary>
    /// Each marker gets its side's share of the combined remaining HP, which SetX turns into a
    /// position; a player total of 300 and an enemy total of 100 give 0.75 and 0.25.
    /// </summary>
    public void SetHeadsDistance()
    {
        float tempSum = (CurrentHP + BossCurrentHP);
        float playerHeadDist = CurrentHP / tempSum;
        float enemyHeadDist = BossCurrentHP / tempSum;

        playerHeadObj.SetX(playerHeadDist);
        BossHeadObj.SetX(enemyHeadDist);
    }

    /// <summary>
    /// Kills earlier tweens on the image, sets the flash colour and fades it to white. OnKill also
    /// fires when the tween completes, so the image ends white whether the fade finishes or is cut
    /// short by the next flash.
    /// </summary>
    public void DoGageColorDuration(Image img, Color col, float durationTime)
    {
        DOTween.Kill(img);
        img.color = col;
        img.DOColor(Color.white, durationTime).OnKill(() =>
        {
            img.color = Color.white;
        });
    }
    /// <summary>
    /// Sets the player bar without animation.
    /// </summary>
    public void SetHPTextInstance()
    {
        float currentfill = CurrentHP / MaxHP;
        Player_HPGage.fillAmount = currentfill;
    }
    /// <summary>
    /// SetSpeedBased makes 5.0 a rate in fill units per second, so even a full bar drains in 0.2 s.
    /// </summary>
    void SetBossHPText()
    {
        DOTween.Kill(Enemy_HPGage);
        enemyFillTween?.Kill();
        float currentfill = BossCurrentHP / BossMaxHP;
        enemyFillTween = DOTween.To(() => Enemy_HPGage.fillAmount, x => Enemy_HPGage.fillAmount = x, currentfill, 5.0f).SetSpeedBased();
    }
    /// <summary>
    /// Immediate counterpart of SetBossHPText, used when the enemy total is rebuilt.
    /// </summary>
    void SetBossHPTextInstance()
    {
        DOTween.Kill(Enemy_HPGage);
        enemyFillTween?.Kill();
        float currentfill = BossCurrentHP / BossMaxHP;
        Enemy_HPGage.fillAmount = currentfill;

    }

    
    #region//Boss
    /// <summary>
    /// Dungeon bosses do not use the stage table. Their level comes from the dungeon column's
    /// myLevel, and their damage and HP are ten times the normal-mob values for that level.
    /// </summary>
    void SpawnDungeonBoss(int dungeonBossIndex)
    {
        int currentStage = DataManager.DungeonBoss_Levels[dungeonBossIndex];//스테이지를 선택한다.

        int currentLevel = Enums.GetDungeonBossAbilityLevel(DungeonManager.Instance.Columns[dungeonBossIndex].myLevel, dungeonBossIndex);//던전 칸의 보스 Level

        float dmg = Enums.returnNormalMobDamage(currentLevel) * 10.0f;
        float hp = Enums.returnNormalMobHp(currentLevel) * 10.0f;
        Transform preBoss = DungeonBossObjs[dungeonBossIndex];
        Boss tempInit = preBoss.GetComponent<Boss>();
        Boss NormalMonster = EZ_PoolManager.Spawn(preBoss, returnBossSpawnPos(tempInit.myAttackType), Quaternion.identity).GetComponent<Boss>();
        NormalMonster.InitBoss(dmg, hp);
    }
    /// <summary>
    /// Always builds the stage-0 wave: the reward is 100 + 0 = 100, and stage number 1 matches no
    /// boss rule, so five normal mobs spawn.
    /// </summary>
    public void SpawnBossOnRebirth()
    {
        int currentStage = 0;
        BossCurrentHP = 0.0f;
        BossMaxHP = 0.0f;
        CurrentClearReward = 100 + ((currentStage / 5) * 50);
        BossHeadObj.myTransform.position = new Vector2(17.625f, BossHeadObj.myTransform.position.y);
        BossHeadObj.myTransform.DOMoveX(9.0f, 2.0f).OnComplete(() =>
        {
            StartFight = true;
            needWating = false;
        });
        StageTypes tempSType = getCurrentStageType(currentStage);
        UIManager.Instance.SetBossText(tempSType.Equals(StageTypes.Boss) || tempSType.Equals(StageTypes.BigBoss));
        DoSpawnBoss(currentStage, tempSType);

        CheckAndSetEnemyHPGage();
    }
    /// <summary>
    /// Sets the reward and the marker motion, zeroes the enemy totals and spawns the wave for
    /// DataManager.CurrentStage before summing the enemy gauge.
    /// </summary>
    public void SpawnBoss(bool isFailed)
    {
        int currentStage = DataManager.CurrentStage;
        CurrentClearReward = 100 + ((currentStage / 5) * 50);

        if (!isFailed)
        {
            BossHeadObj.myTransform.position = new Vector2(17.625f, BossHeadObj.myTransform.position.y);
            BossHeadObj.myTransform.DOMoveX(9.0f, 2.0f).OnComplete(() =>
            {
                StartFight = true;
                needWating = false;
            });
        }
        else
        {
            BossHeadObj.myTransform.position = new Vector2(9.0f, BossHeadObj.myTransform.position.y);
            // The marker is already at 9, so this tween only acts as a 2 s timer before the fight
            // resumes.
            BossHeadObj.myTransform.DOMoveX(9.0f, 2.0f).OnComplete(() =>
            {
                StartFight = true;
                needWating = false;
            });
        }


        BossCurrentHP = 0.0f;
        BossMaxHP = 0.0f;

        StageTypes tempSType = getCurrentStageType(currentStage);
        UIManager.Instance.SetBossText(tempSType.Equals(StageTypes.Boss) || tempSType.Equals(StageTypes.BigBoss));
        DoSpawnBoss(currentStage, tempSType);

        CheckAndSetEnemyHPGage();
    }
    /// <summary>
    /// Wave makeup: Normal is five normal mobs, MiddleBoss and Boss each add one special enemy to
    /// those five, and BigBoss is the big boss alone.
    /// </summary>
    void DoSpawnBoss(int currentStage, StageTypes currentStageType)
    {
        switch (currentStageType)
        {
            case StageTypes.Normal:
                SpawnNormalMob(currentStage);
                break;
            case StageTypes.MiddleBoss:
                SpawnMiddleBoss(currentStage);
                SpawnNormalMob(currentStage);
                break;
            case StageTypes.Boss:
                SpawnBoss(currentStage);
                SpawnNormalMob(currentStage);
                break;
            case StageTypes.BigBoss:
                SpawnBigBoss(currentStage);
                break;
        }
    }
    void SpawnNormalMob(int currentStage)
    {
        float tempDmg = Enums.returnNormalMobDamage(currentStage);
        float tempHp = Enums.returnNormalMobHp(currentStage);
        // Five spawns, each picking its own random prefab from NormalEnemyObjs.
        for (int i = 0; i < 5; i++)
        {
            SpawnBossObject(NormalEnemyObjs, tempDmg, tempHp);
        }
    }
    void SpawnMiddleBoss(int currentStage)
    {
        // Damage is rounded to a whole number while HP keeps its fraction. Mathf.RoundToInt rounds
        // halves to even, so a base damage of 7 gives 10.5 and then 10.
        float tempDmg = Mathf.RoundToInt(Enums.returnNormalMobDamage(currentStage) * 1.5f);
        float tempHp = Enums.returnNormalMobHp(currentStage) * 1.5f;

        SpawnBossObject(MiddleBossObjs, tempDmg, tempHp);
    }
    void SpawnBoss(int currentStage)
    {
        // Same multipliers as the middle boss, drawn from BossObjs.
        float tempDmg = Mathf.RoundToInt(Enums.returnNormalMobDamage(currentStage) * 1.5f);
        float tempHp = Enums.returnNormalMobHp(currentStage) * 1.5f;

        SpawnBossObject(BossObjs, tempDmg, tempHp);
    }
    void SpawnBigBoss(int currentStage)
    {
        // Ten times the normal-mob values for this stage.
        float tempDmg = Mathf.RoundToInt(Enums.returnNormalMobDamage(currentStage) * 10.0f);
        float tempHp = Enums.returnNormalMobHp(currentStage) * 10.0f;
        SpawnBossObject(BigBossObjs, tempDmg, tempHp);
    }
    void SpawnBossObject(Transform[] list, float dmg, float hp)
    {
        // Integer Random.Range excludes the top, so any prefab in the list can be chosen.
        Transform preBoss = list[Random.Range(0, list.Length)];
        // The prefab's own Boss component supplies the attack type, which decides the spawn side
        // before an instance exists.
        Boss tempInit = preBoss.GetComponent<Boss>();

        Transform NormalMonster = EZ_PoolManager.Spawn(preBoss, returnBossSpawnPos(tempInit.myAttackType), Quaternion.identity);
        NormalMonster.GetComponent<Boss>().InitBoss(dmg, hp);
    }
    /// <summary>
    /// Offsets from the boss marker: a melee enemy lands 0.4 to 1.6 to its left, a ranged one 0.4
    /// to 1.6 to its right. With the marker at 9, melee x falls in 7.4 to 8.6 and ranged x in 9.4
    /// to 10.6; GameManager.GetMaxY gives the final y.
    /// </summary>
    Vector2 returnBossSpawnPos(AttackType type)
    {
        Transform basePos = Instance.BossHeadObj.myTransform;
        float targetX = basePos.position.x + (2.0f * (type.Equals(AttackType.Melee) ? (Random.Range(-0.8f, -0.2f)) : (Random.Range(+0.2f, +0.8f))));
        float targetY = basePos.position.y;
        Vector2 preVector = new Vector2(targetX, targetY);
        Vector2 targetVector = new Vector2(preVector.x, GameManager.GetMaxY(preVector));
        return targetVector;
    }
    /// <summary>
    /// Ignores a boss already in the list, so each boss counts once in the checks and sums.
    /// </summary>
    public void AddOnBossList(Boss boss)
    {
        if (!bossMobList.Contains(boss))
        {
            bossMobList.Add(boss);
        }
    }
    public void RemoveOnBossList(Boss boss)
    {
        if (bossMobList.Contains(boss))
        {
            bossMobList.Remove(boss);
        }
    }
    /// <summary>
    /// Returns null only for an empty list. A dead random pick is swapped for the first living
    /// entry in list order; if none is alive, the dead pick is returned, so the result can be dead.
    /// </summary>
    public Boss GetRandomBoss()
    {
        if (Instance.bossMobList.Count < 1)//리스트에 아무것두 없으면
        {
            return null;//그냥 "null" 반환
        }

        Boss tempBoss = null;
        int randomIndex = Random.Range(0, Instance.bossMobList.Count);
        tempBoss = Instance.bossMobList[randomIndex];
        if (!tempBoss.isAlive)
        {
            for (int i = 0; i < Instance.bossMobList.Count; i++)
            {
                if (Instance.bossMobList[i].isAlive)
                {
                    tempBoss = Instance.bossMobList[i];
                    break;
                }
            }
        }
        return tempBoss;
    }
    /// <summary>
    /// Same selection rule as GetRandomBoss, applied to MixManager's spawned monsters.
    /// </summary>
    public Monster GetRandomMonster()
    {
        if (MixManager.Instance.CurrentSpawnedMonster.Count < 1)//리스트에 아무것두 없으면
        {
            return null;//그냥 "null" 반환
        }

        Monster tempMonster = null;
        int randomIndex = Random.Range(0, MixManager.Instance.CurrentSpawnedMonster.Count);
        tempMonster = MixManager.Instance.CurrentSpawnedMonster[randomIndex];
        if (!tempMonster.isAlive)
        {
            for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
            {
                if (MixManager.Instance.CurrentSpawnedMonster[i].isAlive)
                {
                    tempMonster = MixManager.Instance.CurrentSpawnedMonster[i];
                    break;
                }
            }
        }


        return tempMonster;
    }

    #endregion

    float ReturnCenterX()
    {
        return Enums.CenterPosition.x;
    }
    /// <summary>
    /// Works on the 1-based stage number and checks 50 before 10 before 5, because multiples of 50
    /// are also multiples of 10 and 5. Index 49 gives BigBoss, 19 gives Boss, 24 gives MiddleBoss
    /// and 11 gives Normal.
    /// </summary>
    StageTypes getCurrentStageType(int stageIndex)
    {
        int currentStage = stageIndex + 1;
        if (currentStage % 50 == 0)
        {
            return StageTypes.BigBoss;
        }
        else if (currentStage % 10 == 0)
        {
            return StageTypes.Boss;
        }
        else if (currentStage % 5 == 0)
        {
            return StageTypes.MiddleBoss;
        }
        return StageTypes.Normal;
    }

    #region//Fade, DelayTime
    /// <summary>
    /// Transition timings in seconds, shared by DelayReset and the notice box: the marker exit and
    /// notice fade-in, the return, and the pause that is scaled by 0.75 before the stage changes.
    /// </summary>
    float fadeInTime = 2.0f;
    float fadeOutTime = 1.0f;
    float DelayTime = 2.0f;
    #endregion
    #region//Grid관련
    public Transform PoolingManager;
    #endregion
}
