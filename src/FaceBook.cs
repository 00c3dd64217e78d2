/*
 * Starts the Facebook SDK on wake, logs app activation at once if the SDK is already initialized
 * or else from the init callback, and keeps this object across scenes.
 */
using Facebook.Unity;
using UnityEngine;

public class FaceBook : MonoBehaviour {
	void Awake(){
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }

        DontDestroyOnLoad(gameObject);
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Setting Time.timeScale to zero also halts everything driven by scaled delta time until the
    /// game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
}
