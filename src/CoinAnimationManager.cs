using System.Collections.Generic;
using DG.Tweening;
using EZ_Pooling;
using UnityEngine;

/// <summary>
/// Flies pooled coins to the coin counter; each coin's gold is added when it lands.
/// </summary>
public class CoinAnimationManager : MonoBehaviour
{
    public static CoinAnimationManager Instance;

    public Transform CoinPrefab;
    public Transform CoinTarget;
    public float FlyTime = 1f;

    private List<Transform> flyingCoins = new List<Transform>();

    private void Awake()
    {
        Instance = this;
    }

    public void SpawnCoin(Vector3 from, int amount)
    {
        Transform coin = EZ_PoolManager.Spawn(CoinPrefab, from, Quaternion.identity);
        flyingCoins.Add(coin);
        coin.DOMove(CoinTarget.position, FlyTime).OnComplete(() =>
        {
            flyingCoins.Remove(coin);
            DataManager.SetCoin(true, amount);
            GameManager.SetDespawn(coin);
        });
    }

    /// <summary>
    /// Lands every coin still in flight at once; completing the tweens pays their gold.
    /// </summary>
    public void SetInstanceGet()
    {
        foreach (Transform coin in flyingCoins.ToArray())
        {
            coin.DOKill(true);
        }
    }
}
