using UnityEngine;

/// <summary>
/// One slot of the monster book; myIndex is the creature id it shows.
/// </summary>
public class DictionaryBox : MonoBehaviour
{
    public int myIndex;
}
