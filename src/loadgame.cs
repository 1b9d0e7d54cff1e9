/*
 * On start, restores normal time scale, applies the saved mute setting, zeroes four PlayerPrefs
 * flags and keeps the screen awake. Four real-time seconds later it loads "Main Menu"
 * asynchronously; load10sec loads that scene at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Sprites;

public class loadgame : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        // A saved 0 means full volume and 1 means silent; any other value leaves the listener
        // volume as it is.
        if (PlayerPrefs.GetInt("volume") == 0)
        {
            AudioListener.volume = 1.0f;
        }
        else if (PlayerPrefs.GetInt("volume") == 1)
        {
            AudioListener.volume = 0;
        }
        PlayerPrefs.SetInt("AdColShowed", 0);
        PlayerPrefs.SetInt("CB2ndTime", 0);
        PlayerPrefs.SetInt("CBGO", 0);
        PlayerPrefs.SetInt("ACGO", 0);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(waitfor());
    }
    IEnumerator waitfor()
    {
        // Real-time wait, so the delay does not depend on timeScale.
        yield return new WaitForSecondsRealtime(4);
        SceneManager.LoadSceneAsync("Main Menu");
    }


    public void load10sec()
    {
        Application.LoadLevel("Main Menu");
    }
}
