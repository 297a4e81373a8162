using UnityEngine;

/// <summary>
/// The diamond relic: from level 1 it gives level diamonds every Interval seconds.
/// </summary>
public class DiaTotem : MonoBehaviour
{
    public float Interval = 60f;

    private int level;
    private float timer;

    /// <summary>
    /// TotemManager calls this whenever the relic level changes.
    /// </summary>
    public void Init()
    {
        level = DataManager.DiaArtiLevel;
    }

    private void Update()
    {
        if (level < 1)
            return;

        timer += Time.deltaTime;
        if (timer < Interval)
            return;

        timer -= Interval;
        DataManager.SetDia(true, level);
    }
}
