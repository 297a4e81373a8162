/*
 * Cycles the Image's color through ColorBox, one entry every 0.06 seconds, restarting from the
 * first entry each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShuffleColor : MonoBehaviour
{
    private Image myImage;
    public Color[] ColorBox;

    private int index;

    private void Awake()
	{
        myImage = GetComponent<Image>();
    }

    private void OnEnable()
    {
        StartCoroutine(DoShuffleColor());
    }

    private IEnumerator DoShuffleColor()
    {
        // One wait object is reused for every step.
        var coolDown = new WaitForSeconds(0.06f);
        index = 0;
        while (true)
        {
            myImage.color = ColorBox[index];

            index++;
            // Wraps back to the first color after the last.
            if (index > ColorBox.Length - 1)
            {
                index = 0;
            }

            yield return coolDown;
        }
    }
}
