using UnityEngine;

/// <summary>
/// The gold relic: from level 1 it drops level * GoldPerLevel gold every Interval seconds as a
/// flying coin.
/// </summary>
public class GoldTotem : MonoBehaviour
{
    public float Interval = 10f;
    public int GoldPerLevel = 10;

    private int level;
    private float timer;

    /// <summary>
    /// TotemManager calls this whenever the relic level changes.
    /// </summary>
    public void Init()
    {
        level = DataManager.GoldArtiLevel;
    }

    private void Update()
    {
        if (level < 1)
            return;

        timer += Time.deltaTime;
        if (timer < Interval)
            return;

        timer -= Interval;
        CoinAnimationManager.Instance.SpawnCoin(transform.position, level * GoldPerLevel);
    }
}
