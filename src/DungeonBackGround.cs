using UnityEngine;

/// <summary>
/// The dungeon backgrounds, one a PetType.
/// </summary>
public class DungeonBackGround : MonoBehaviour
{
    public Transform[] BackGrounds;

    public void SetEnable(int type)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < BackGrounds.Length; i++)
        {
            BackGrounds[i].gameObject.SetActive(i.Equals(type));
        }
    }
}
