using UnityEngine;

/// <summary>
/// A pet won in its dungeon. From level 1 it casts its skill in every fight, each
/// DungeonManager.GetTime seconds, with DungeonManager.GetDamage as its amount.
/// </summary>
public class DungeonPet : MonoBehaviour
{
    public PetType myPetType;

    private float timer;

    private void Update()
    {
        int index = (int)myPetType;
        if (DataManager.PET_Levels[index] < 1 || !FightManager.Instance.StartFight)
            return;

        timer += Time.deltaTime;
        if (timer < DungeonManager.Instance.GetTime(index))
            return;

        timer = 0f;
        float amount = DungeonManager.Instance.GetDamage(index);
        switch (myPetType)
        {
            case PetType.TYPE_1: SkillManager.Instance.PetSkill_1(amount); break;
            case PetType.TYPE_2: SkillManager.Instance.PetSkill_2(amount); break;
            case PetType.TYPE_3: SkillManager.Instance.PetSkill_3(amount); break;
        }
    }
}
