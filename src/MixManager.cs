using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using EZ_Pooling;
using UnityEngine;

/// <summary>
/// The units on the field: spawns them, merges two of one type into the next grade, and keeps the
/// supply count and the saved field up to date.
/// </summary>
public class MixManager : MonoBehaviour
{
    public static MixManager Instance;

    /// <summary>
    /// One prefab a MobType, indexed by the type.
    /// </summary>
    public Transform[] MonsterObjs;
    public List<Monster> CurrentSpawnedMonster = new List<Monster>();
    public Color WhiteClearColor = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// Units stand at random spots in this box, on the player's side of the field.
    /// </summary>
    public Vector2 FieldMin = new Vector2(0f, -1f);
    public Vector2 FieldMax = new Vector2(2.5f, 1f);

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The saved units come back before FightManager reads the player's health.
    /// </summary>
    private void Start()
    {
        foreach (int type in DataManager.FieldMonsters.ToArray())
        {
            SpawnMonster(type, GetFieldPosition());
        }
        OnFieldChanged();
    }

    public Monster ReturnCorrectMob(int type)
    {
        return MonsterObjs[type].GetComponent<Monster>();
    }

    /// <summary>
    /// The spawn button: a random first-grade unit, while the supply is below its cap. In the
    /// tutorial's first step each spawn moves the hint on, and the third ends the step.
    /// </summary>
    public void Spawn()
    {
        if (DataManager.CurrentSupplyCount >= DataManager.MaxSupplyCount)
        {
            UIManager.Instance.SupplyDenied(Color.red);
            return;
        }

        int type = Random.Range(0, 6);
        SpawnMonster(type, GetFieldPosition());
        SetOwned(type);
        SoundManager.Instacne.OnMobSpawned();
        OnFieldChanged();
        UIManager.Instance.OnInvideComplete();

        if (TutorialManager.Instance.CurrentSteps.Equals(TutorialSteps.STEP_1))
        {
            if (TutorialManager.Instance.CurrentSpawnedCount >= 3)
                TutorialManager.Instance.DoTutorial(1);
            else
                TutorialManager.Instance.Tuto_1_OnNextSteps();
        }
    }

    /// <summary>
    /// A unit dropped on another of its type: both become one unit of the next grade and the same
    /// race. The last grade does not merge.
    /// </summary>
    public void Merge(Monster dropped, Monster target)
    {
        if (dropped == target || !dropped.myType.Equals(target.myType) || target.myType >= MobType.LEVEL_S_1)
            return;

        int type = (int)target.myType + 6;
        Vector2 pos = target.myTransform.position;
        RemoveMonster(dropped);
        RemoveMonster(target);
        SpawnMonster(type, pos);
        SetOwned(type);
        SoundManager.Instacne.OnCharacterPopup();
        OnFieldChanged();
    }

    public void ReInitAll()
    {
        for (int i = 0; i < CurrentSpawnedMonster.Count; i++)
        {
            CurrentSpawnedMonster[i].Init(false);
        }
    }

    public void SetAllDamageUpgrade()
    {
        for (int i = 0; i < CurrentSpawnedMonster.Count; i++)
        {
            CurrentSpawnedMonster[i].SetDamage();
        }
    }

    private void SpawnMonster(int type, Vector2 pos)
    {
        Monster monster = EZ_PoolManager.Spawn(MonsterObjs[type], pos, Quaternion.identity).GetComponent<Monster>();
        monster.Init(false);
        CurrentSpawnedMonster.Add(monster);
    }

    private void RemoveMonster(Monster monster)
    {
        CurrentSpawnedMonster.Remove(monster);
        GameManager.SetDespawn(monster.myTransform);
    }

    /// <summary>
    /// The monster book reads "CHR" + type; a type seen the first time gets the NEW marker.
    /// </summary>
    private void SetOwned(int type)
    {
        if (ObscuredPrefs.GetBool("CHR" + type, false))
            return;

        ObscuredPrefs.SetBool("CHR" + type, true);
        DictionaryManager.Instance.SetNewIcon(true, type);
    }

    private void OnFieldChanged()
    {
        DataManager.CurrentSupplyCount = CurrentSpawnedMonster.Count;
        DataManager.FieldMonsters = CurrentSpawnedMonster.ConvertAll(m => (int)m.myType);
        DataManager.SaveFieldMonsters();
        UIManager.Instance.SetSupplyText();
        FightManager.Instance.CheckAndSetPlayerHPGage();
    }

    private Vector2 GetFieldPosition()
    {
        return new Vector2(Random.Range(FieldMin.x, FieldMax.x), Random.Range(FieldMin.y, FieldMax.y));
    }
}
