/*
 * Serializable bundle of a button with its cost text and graphics.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class ButtonEnable
{
    public Button btn;
    public Text CostText;
    public Graphic IconImage;
    public Graphic ButtonImage;

}
