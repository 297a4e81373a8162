/*
 * Shows a collection panel of 60 mobs split across six tabs, with ownership read from
 * ObscuredPrefs for each global mob index. Awake pairs each sprite array with an index table, so
 * tab k shows the mobs whose global index leaves remainder k when divided by six. SetEnable slides
 * the panel in and selects tab 0. OnToggleChange restyles the tabs and refills the icons through
 * SetIcons. SetNewIcon records the latest new mob so that its race image, tab and slot get a
 * marker until SetDisable clears them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class DictionaryManager : MonoBehaviour
{
    public static DictionaryManager Instance;

    public Transform DictionaryPanel;

    public Text SupplyText;
    
	public Image BackgroundImage;
	public Color[] Toggles_EnableColor;
	public Sprite Glow_On;
	public Sprite Glow_Off;

	public RectTransform[] Toggles;
	public Image[] ToggleImages;
	public RectTransform[] icons;
	public Image[] iconsImages;
	public Color IconEnableColor;
	public Color[] IconDisableColors;
	public RectTransform[] IconBoxes;
	float[] BoxesDefaultPositions;

	public Image[] MobIcons;
	public DictionaryBox[] BoxScripts;

	public Sprite[] Mobs_RED;
	public Sprite[] Mobs_YELLOW;
	public Sprite[] Mobs_GREEN;
	public Sprite[] Mobs_BROWN;
	public Sprite[] Mobs_PURPLE;
	public Sprite[] Mobs_BLUE;

	public Color IconColorDisable;

	public Image NewIcon;

	float Toggle_DisablePos = -236f;
	float Toggle_EnablePos = -277f;

	float Icon_EnableX = -12.5f;
	float Icon_DisableX = -32f;

    public Button CloseButton;
    public RectTransform CenterBox;

    Color BGEnableColor = new Color (0f, 0f, 0f, 0.5f);

    /// <summary>
    /// Tab k's table holds k, k+6, …, k+54, so the six tables together cover 0 to 59 once each; for
    /// example global index 13 sits in YELLOW_INDEX at slot 2, on tab 1.
    /// </summary>
    int[] RED_INDEX = new int[] { 0, 6, 12, 18, 24, 30, 36, 42, 48, 54 };
    int[] YELLOW_INDEX = new int[] { 1, 7, 13, 19, 25, 31, 37, 43, 49, 55 };
    int[] GREEN_INDEX = new int[] { 2, 8, 14, 20, 26, 32, 38, 44, 50, 56 };
    int[] BROWN_INDEX = new int[] { 3, 9, 15, 21, 27, 33, 39, 45, 51, 57 };
    int[] PURPLE_INDEX = new int[] { 4, 10, 16, 22, 28, 34, 40, 46, 52, 58 };
    int[] BLUE_INDEX = new int[] { 5, 11, 17, 23, 29, 35, 41, 47, 53, 59 };

    List<Sprite[]> spritesDeck = new List<Sprite[]> ();
    List<int[]> indexesDeck = new List<int[]> ();

    Color IconColorEnable = Color.white;

	 /// <summary>
	 /// Both are -1 while no new mob is marked; SetLastestRaceNewImage sets them and
	 /// SetOffAllRaceNewImages resets them.
	 /// </summary>
	 int SavedLastestNewImageIndex = -1;
	int OnlyPanelIndex = -1;
   
	public Image[] LastestNewImages;
	public Image[] RaceNewImages;

    void Awake ()
    {
        Instance = this;
       
         BoxesDefaultPositions = new float[IconBoxes.Length];
        for (int i = 0; i < BoxesDefaultPositions.Length; i++) {
            BoxesDefaultPositions[i] = IconBoxes[i].anchoredPosition.y;
        }
    
        // Order matters: entry k of spritesDeck, entry k of indexesDeck and toggle k must describe
        // the same tab, because OnToggleChange passes one index that SetIcons uses for both decks.
        spritesDeck.Add (Mobs_RED);
        spritesDeck.Add (Mobs_YELLOW);
        spritesDeck.Add (Mobs_GREEN);
        spritesDeck.Add (Mobs_BROWN);
        spritesDeck.Add (Mobs_PURPLE);
        spritesDeck.Add (Mobs_BLUE);

        indexesDeck.Add (RED_INDEX);
        indexesDeck.Add (YELLOW_INDEX);
        indexesDeck.Add (GREEN_INDEX);
        indexesDeck.Add (BROWN_INDEX);
        indexesDeck.Add (PURPLE_INDEX);
        indexesDeck.Add (BLUE_INDEX);
        
        // Starts hidden with no new markers; SetEnable is the shown path that opens it.
        DictionaryPanel.gameObject.SetActive (false);
		SetOffAllLastestNewImage ();
		SetOffAllRaceNewImages ();
    }

	public void SetEnable () {
		// Does nothing until the tutorial is complete.
		if (!TutorialManager.Instance.CompleteTutorial) return;

        SoundManager.Instacne.UI_Button ();

        CloseButton.enabled = true;
        
        // Hides only the NewIcon badge; the saved latest mob and its tab stay set, so the markers
        // still appear inside the panel.
        Instance.SetNewIcon (false, 0);

        CenterBox.anchoredPosition = new Vector2 (-1000f, 0f);
        // Killing without completing stops a pending SetDisable slide-out, whose completion
        // callback would otherwise deactivate the panel that is being opened.
        BackgroundImage.DOKill(false);
        CenterBox.DOKill(false);
        
        BackgroundImage.color = Color.clear;
        DictionaryPanel.gameObject.SetActive(true);
       
        BackgroundImage.DOColor (BGEnableColor, 0.3f);
        CenterBox.DOAnchorPosX (0f, 0.7f).SetEase (Ease.OutQuad);

		OnToggleChange (0);

        SetSupplyText ();
	}
	 
	public void SetDisable () {
        CloseButton.enabled = false;
        CenterBox.DOAnchorPosX (-1500f, 0.5f).SetEase (Ease.InBack).OnComplete (() => {
            SetOffAllLastestNewImage ();
		SetOffAllRaceNewImages();
		DictionaryPanel.gameObject.SetActive(false);
        });
        BackgroundImage.DOColor (Color.clear, 0.4f);
	}
	
	public void OnToggleChange (int index) {

		// True when the chosen tab contains the latest new mob, so SetIcons shows that slot's
		// marker; with no new mob OnlyPanelIndex is -1 and this is false.
		bool thisPanel = OnlyPanelIndex.Equals (index);

		for (int i = 0; i < Toggles.Length; i++) {
			
			if (index.Equals (i)) {
				ToggleImages [i].sprite = Glow_On;
				
				Toggles[i].DOAnchorPosX (Toggle_EnablePos, 0.5f).SetEase (Ease.OutSine);
				icons[i].DOAnchorPosX (Icon_EnableX, 0.5f).SetEase (Ease.OutSine);
				ToggleImages [i].color = Toggles_EnableColor [i];

				iconsImages [i].DOColor (IconEnableColor, 0.5f);

				
				SetIcons (thisPanel, i);
			}
			else {
				ToggleImages [i].sprite = Glow_Off;
				
				ToggleImages [i].color = Color.white;

                // Running tweens on unselected tabs are killed so an earlier selection's slide
                // does not compete with the 0.2 s slide back.
                Toggles[i].DOKill(false);
                icons[i].DOKill(false);
                iconsImages[i].DOKill(false);

                Toggles[i].DOAnchorPosX (Toggle_DisablePos, 0.2f).SetEase (Ease.OutSine);
				icons[i].DOAnchorPosX (Icon_DisableX, 0.2f).SetEase (Ease.OutSine);

				iconsImages [i].DOColor (IconDisableColors [i], 0.2f);
			}
		}
	}

	public void SetIcons (bool thisPanel, int index) {
		
		Sprite[] sprites = spritesDeck [index];
		int[] indexs = indexesDeck [index];
		
		// Slot i of every tab uses sprites[i] and indexs[i], so each sprite array and index table
		// must be at least as long as MobIcons.
		for (int i = 0; i < MobIcons.Length; i++) {
			
			MobIcons [i].sprite = sprites [i];
			
			// Ownership is stored under "CHR" followed by the global mob index, defaulting to not
			// owned.
			bool owned = ObscuredPrefs.GetBool ("CHR" + indexs [i], false);
			MobIcons [i].color = owned ? IconColorEnable : IconColorDisable;
			
			BoxScripts [i].myIndex = indexs [i];


            

			// With latest mob 13 and tab 1 open, slot 2 gets the marker because YELLOW_INDEX[2] is
			// 13; every other slot's marker is hidden.
			if (thisPanel && indexs [i].Equals (SavedLastestNewImageIndex)) {
				RaceNewImages[i].gameObject.SetActive (true);
			}
			else {
				RaceNewImages[i].gameObject.SetActive (false);
			}	
		}
	}

	public void SetNewIcon (bool tru, int raceIndex) {

		NewIcon.gameObject.SetActive (tru);

		if (tru) {
			NewIcon.transform.DOKill (false);
			NewIcon.transform.localScale = Vector3.one * 1.2f;
			// SetUpdate(true) runs both tweens on unscaled time, so the pop from 1.2 to 1.5 and
			// the settle back to 1 still play when Time.timeScale is zero.
			NewIcon.transform.DOScale (Vector3.one * 1.5f, 0.4f).SetUpdate (true).SetEase (Ease.OutBack).OnComplete (() => {
				NewIcon.transform.DOScale (Vector3.one, 0.3f).SetUpdate (true);
			});
			SetLastestRaceNewImage(raceIndex);
		}
	}

	public void SetLastestRaceNewImage(int typeIndex){
		// The race index from MixManager picks which LastestNewImages entry shows, while the type
		// index is searched in the tables to find its tab: for 13 the search sets OnlyPanelIndex
		// to 1.
		int raceIndex = MixManager.Instance.ReturnCorrectMob(typeIndex).GetMyRaceIndex();
		SavedLastestNewImageIndex = typeIndex;

		for (int i = 0; i < indexesDeck.Count; i++) {
			for (int j = 0; j < indexesDeck[i].Length; j++) {
				if(indexesDeck[i][j].Equals(typeIndex)){
					OnlyPanelIndex = i;
					break;
				}
			}
		}

		for (int i = 0; i < LastestNewImages.Length; i++) {
			LastestNewImages[i].gameObject.SetActive(i.Equals(raceIndex));
		}
	}

	void SetOffAllLastestNewImage(){
		for (int i = 0; i < LastestNewImages.Length; i++) {
			LastestNewImages[i].gameObject.SetActive(false);
		}
	}

	void SetOffAllRaceNewImages(){
		SavedLastestNewImageIndex = -1;
		OnlyPanelIndex = -1;

		for (int i = 0; i < RaceNewImages.Length; i++) {
			RaceNewImages[i].gameObject.SetActive(false);
		}
	}

    public void SetSupplyText()
    {
        int supplyAmount = 0;

        // Counts owned mobs over global indices 0 to 59, the same range the six index tables
        // cover.
        for (int i = 0, count = 60; i < count; i++)
        {
            supplyAmount += ObscuredPrefs.GetBool("CHR" + i, false) ? 1 : 0;
        }
        
        SupplyText.text = string.Format("{0} / 60", supplyAmount);
    }
}
