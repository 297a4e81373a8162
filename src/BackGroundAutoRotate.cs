/*
 * Spins a transform around its z axis and snaps it back to a start angle once it reaches a limit,
 * giving a looping background sweep.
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

public class BackGroundAutoRotate : MonoBehaviour 
{
	public float RotSpeed;
	private Transform myTransform;
	public float MaxZ;
	public float DefaultZ = 20;


	void Awake ()
	{
		myTransform = transform;
	}

	void Update ()
	{

		// eulerAngles.z is reported in the 0–360 range. For example, with DefaultZ 20, MaxZ 50 and
		// RotSpeed 10, the sweep takes about 3 seconds before snapping back.
		if (myTransform.eulerAngles.z >= MaxZ) {
			myTransform.eulerAngles = new Vector3 (0, 0, DefaultZ);
		} else {
			myTransform.Rotate (Vector3.forward * Time.deltaTime * RotSpeed);
		}




	}



}
