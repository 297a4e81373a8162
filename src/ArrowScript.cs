/*
 * Blinks a UI Image between two sprites at a fixed interval. It uses unscaled time, so the
 * blinking continues while Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.CustomPlugins;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

public class ArrowScript : MonoBehaviour {
	private Image myImage;
	private RectTransform myRect;
	float ct=0;
	float mt = 0.05f;
	public Sprite[] aniSprites;
	bool showFirstSprite;

	// Use this for initialization
	void Awake () {
		myImage = GetComponent<Image> ();
		showFirstSprite = false;
		}
	
	// Update is called once per frame
	void Update () {
		// Because ct starts at 0, the first frame shows aniSprites[0] immediately. After that the
		// sprite flips about every 0.05 seconds, so aniSprites needs at least two entries.
		if (ct > 0) {
			ct -= Time.unscaledDeltaTime;
		} else {
			ct = mt;
			showFirstSprite = !showFirstSprite;
			myImage.sprite = aniSprites [showFirstSprite ? 0 : 1];
			}

		}
	}
