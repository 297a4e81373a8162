/// <summary>
/// Flies from the player head to the boss head, then hits every living enemy for the amount.
/// </summary>
public class Pet_Atkall : SkillEffect
{
    public void DoAnimation(float amount)
    {
        FightManager f = FightManager.Instance;
        Fly(f.playerHeadObj.myTransform.position, f.CheckBossIsAlive() ? f.BossHeadObj.myTransform : null, () =>
        {
            // A copy, because an enemy that dies despawns and leaves bossMobList.
            foreach (Boss enemy in f.bossMobList.ToArray())
                enemy.TakeDamage(null, amount, 2);
        });
    }
}
