using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One dungeon in the dungeon list. The scene wires JoinButton to UIManager.DoJoinDungeon(type).
/// </summary>
public class DungeonColumn : MonoBehaviour
{
    public string myName, myInfo;
    public int myLevel;

    public Text LevelText;
    public Button JoinButton;

    /// <summary>
    /// Levels are stored from 0 and shown from 1. No dungeon can be joined from inside one.
    /// </summary>
    public void Init(bool isInDungeon, int level)
    {
        myLevel = level;
        LevelText.text = string.Format("Lv.{0}", level + 1);
        JoinButton.enabled = !isInDungeon;
    }
}
