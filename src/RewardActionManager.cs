/*
 * Shows a reward mob on request and, once it is touched, grants a random gold, diamond or potion
 * reward, plays the reward sound and hides the mob again; MobObjisShowing mirrors whether it is
 * up.
 */
using UnityEngine;

/// <summary>
/// The reward mob that shows up after a lost stage; touching it gives a random gold, diamond or
/// potion reward.
/// </summary>
public class RewardActionManager : MonoBehaviour
{
    public static RewardActionManager Instance;

    public bool MobObjisShowing;
    public Transform RewardMob;

    public int GoldAmount = 1000;
    public int DiaAmount = 10;
    public int PotionAmount = 1;

    private void Awake()
    {
        // The latest instance to wake becomes the shared static reference.
        Instance = this;
        RewardMob.gameObject.SetActive(false);
    }

    public void DoShowRewardMob()
    {
        RewardMob.gameObject.SetActive(true);
        MobObjisShowing = true;
    }

    public void OnTouchRewardMob()
    {
        // Integer Random.Range excludes its maximum of 3, so this yields 0, 1 or 2, cast to a
        // RewardType.
        switch ((RewardType)Random.Range(0, 3))
        {
            case RewardType.GOLD:
                DataManager.SetCoin(true, GoldAmount);
                break;
            case RewardType.DIA:
                DataManager.SetDia(true, DiaAmount);
                break;
            case RewardType.POTION:
                DataManager.SetPotion(true, PotionAmount);
                break;
        }
        SoundManager.Instacne.OnRewardSuccess();
        RewardMob.gameObject.SetActive(false);
        MobObjisShowing = false;
    }
}
