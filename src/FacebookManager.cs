/*
 * Keeps its GameObject alive across scene loads and initializes the Facebook SDK when needed; once
 * initialized, either already or through InitCallback, it activates the app, otherwise it logs the
 * failure.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookManager : MonoBehaviour {

    void Awake ()
    {
		DontDestroyOnLoad (gameObject);

        if (!FB.IsInitialized) {
            FB.Init (InitCallback, null);
            Debug.Log ("FBInit is called with appID:" + FB.AppId);
        }
        else {
            FB.ActivateApp ();
        }
    }

    void InitCallback ()
    {
        if (FB.IsInitialized) {
            FB.ActivateApp ();
            Debug.Log ("Activited App");
        }
        else {
            Debug.Log ("Failed to Initialize the Facebook SDK");
        }
    }
}
