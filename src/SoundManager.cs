/*
 * Plays all game audio from one persistent singleton that holds a background music source and a
 * sound effect source. Awake restores the two mute flags from ObscuredPrefs and applies them; each
 * toggle method flips a flag, applies it and saves it. Every effect method funnels into PlaySFX,
 * which plays a one-shot on the effect source, so the effect mute covers them all. Some methods
 * pick a random clip from an array, and OnRebirthFin plays after a real-time delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Events;
using DG.Tweening;

public class SoundManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake; callers across the game, SkillManager included, reach the manager through this
    /// field.
    /// </summary>
    public static SoundManager Instacne;

    public AudioSource BGMSource;
    public AudioSource SFXSource;
    
    public AudioClip GachaClip;
    public AudioClip MixClip;
    public AudioClip NextStageClip;
    public AudioClip[] SpawnClips;
    public AudioClip[] MeleeHitClips;
    public AudioClip[] MissileHitClips;
    public AudioClip ArrowArriveClip;
    public AudioClip ButtonClip;
    public AudioClip DownToggleClip;
    public AudioClip ClearBossClip;
    public AudioClip[] GetCoinClip;
    public AudioClip NormalStageClearClip;
    public AudioClip OnDeniedClip;
    public AudioClip CardArrivedClip;
    public AudioClip OnLosedGameClip;
    public AudioClip CardPickClip;
    public AudioClip CharacterPopupClip;
    public AudioClip OnRebirthStartClip;
    public AudioClip OnRebirthFinClip;
    public AudioClip OnGetDiamondClip;
    public AudioClip OnUpgradeSuccessClip;
    public AudioClip OnRewardCompleteClip;
    public AudioClip OnTotemShakeClip;

    [Header("User Skill")]
    public AudioClip UserSkill_TextMoveClip;
    public AudioClip UserSkill_WadDropClip;
    public AudioClip UserSkill_WadUpClip;

    [Header("Skills")]
    public AudioClip[] SkillClips;

    [HideInInspector]
    public bool BGMmuted;
    [HideInInspector]
    public bool SFXmuted;

 
    private void Awake()
    {
        Instacne = this;
        // Keeps the audio sources alive across scene loads. A manager created by a later scene
        // would still overwrite Instacne in its own Awake.
        DontDestroyOnLoad(this.gameObject);

        // A missing key defaults to unmuted.
        if (ObscuredPrefs.HasKey("SFXmuted"))
        { SFXmuted = ObscuredPrefs.GetBool("SFXmuted"); }
        else
        { SFXmuted = false; }

        if (ObscuredPrefs.HasKey("BGMmuted"))
        { BGMmuted = ObscuredPrefs.GetBool("BGMmuted"); }
        else
        { BGMmuted = false; }

        // Applying the flags to the sources here makes the saved state take effect as soon as the
        // manager wakes.
        BGMSource.mute = BGMmuted;
        SFXSource.mute = SFXmuted;
    }



    public void SetBGMMute()
    {
        // Each call inverts the current state and saves it at once, so the choice survives
        // restarts.
        BGMmuted = !BGMmuted;
        BGMSource.mute = BGMmuted;
        ObscuredPrefs.SetBool("BGMmuted", BGMmuted);
    }
    public void SetMute()
    {
        SFXmuted = !SFXmuted;
        SFXSource.mute = SFXmuted;
        ObscuredPrefs.SetBool("SFXmuted", SFXmuted);
    }

    public void OnClearNormalStage()
    {
        PlaySFX(NormalStageClearClip, 1f);
    }

    public void OnGetCoin()
    {
        // Random.Range with int bounds excludes the upper bound, so any clip in the array can be
        // picked; the array needs at least one clip.
        PlaySFX(GetCoinClip[Random.Range(0, GetCoinClip.Length)], 1f);
    }

    public void OnNextStage()
    {
        PlaySFX(NextStageClip, 1f);
    }
    
    public void OnMobSpawned()
    {
        // Spawn sounds play at 0.8 volume, hit and missile sounds at 0.45, and everything else at
        // full volume.
        PlaySFX(SpawnClips[Random.Range(0, SpawnClips.Length)], 0.8f);
    }

    public void OnDenied()
    {
        PlaySFX(OnDeniedClip, 1f);
    }

    public void OnMeleeHit()
    {
        PlaySFX(MeleeHitClips[Random.Range(0, MeleeHitClips.Length)], 0.45f);
    }

    public void OnShootMissile()
    {
        PlaySFX(MissileHitClips[Random.Range(0, MissileHitClips.Length)], 0.45f);
    }

    public void OnArrowArrived()
    {
        PlaySFX(ArrowArriveClip, 1f);
    }

    public void UI_Button()
    {
        PlaySFX(ButtonClip, 1f);
    }


    public void UI_DownToggle()
    {
        PlaySFX(DownToggleClip, 1f);
    }

    

    public void ClearBoss()
    {
        PlaySFX(ClearBossClip, 1f);
    }

    public void OnCharacterPopup()
    {
        PlaySFX(CharacterPopupClip, 1f);
    }



    public void OnPickCard()
    {
        PlaySFX(CardPickClip, 1f);
    }

    public void OnCardArrived()
    {
        PlaySFX(CardArrivedClip, 1f);
    }

    public void OnRebirthStart()
    {
        PlaySFX(OnRebirthStartClip, 1f);
    }

    public void OnRebirthFin()
    {
        // Delayed by 0.4 seconds through DelayPlay.
        StartCoroutine(DelayPlay(OnRebirthFinClip, 1f,0.4f));
    }

    public void OnLosedGame()
    {
        PlaySFX(OnLosedGameClip, 1f);
    }

    public void DoSkillSound(int index)
    {
        PlaySFX(SkillClips[index], 1f);
    }

    public void OnRewardSuccess()
    {
        PlaySFX(OnRewardCompleteClip, 1f);
    }

    public void OnGetDiamonds()
    {
        PlaySFX(OnGetDiamondClip, 1f);
    }

    public void OnUpgradeSuccess()
    {
        PlaySFX(OnUpgradeSuccessClip, 1f);
    }

    public void OnTotemShake()
    {
        PlaySFX(OnTotemShakeClip, 1f);
    }

    public void UserSkill_TextMove()
    {
        PlaySFX(UserSkill_TextMoveClip, 1f);
    }
    public void UserSkill_WadDrop()
    {
        PlaySFX(UserSkill_WadDropClip, 1f);
    }
    public void UserSkill_WadUp()
    {
        PlaySFX(UserSkill_WadUpClip, 1f);
    }

    void PlaySFX(AudioClip clip, float volume)
    {
        // PlayOneShot lets clips overlap on the single effect source, and a muted source keeps
        // them silent.
        SFXSource.PlayOneShot(clip,volume);
    }

    IEnumerator DelayPlay(AudioClip clip, float volume, float delayTime)
    {
        // This is a real-time wait, so the delay still elapses when Time.timeScale is zero or
        // reduced.
        yield return new WaitForSecondsRealtime(delayTime);
        PlaySFX(clip, volume);
    }

}
