/*
 * Serializable holder for one skill slot's rect, totem and images.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class UserSkills
{
    public RectTransform myRect;
    public RectTransform TotemImage;
    public Image TopImage;
    public Image BottomImage;
}
