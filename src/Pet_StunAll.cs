/// <summary>
/// Flies from the player head to the boss head, then stuns every living enemy for the time.
/// </summary>
public class Pet_StunAll : SkillEffect
{
    public void DoAnimation(float time)
    {
        FightManager f = FightManager.Instance;
        Fly(f.playerHeadObj.myTransform.position, f.CheckBossIsAlive() ? f.BossHeadObj.myTransform : null, () =>
        {
            foreach (Boss enemy in f.bossMobList)
            {
                if (enemy.isAlive)
                    enemy.GetSturn(time);
            }
        });
    }
}
