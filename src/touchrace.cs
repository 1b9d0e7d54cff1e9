/*
 * While a touch is held still over this sprite, each frame raises the "cab1" engine pitch by 0.001
 * toward 1. It also adds 0.01 to the shared "speed" PlayerPref while speed is at most 15. Update
 * ends the run when speed is not positive and "walk" is 0: it stores "Crash" under "GameOver" and
 * loads the "Game Over" scene. The sprite dims to 30% alpha on touch and returns to full alpha on
 * release or cancel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class touchrace : MonoBehaviour
{
    public Camera Camra;// Ray Cast touch camera
    RaycastHit hit; // physics raycast hit
    Ray myRay;
    public Touch touch;
    int myTouchCount;
    GameObject engine;

    public AudioClip adio;
    // Use this for initialization
    void Start()
    {
        engine = GameObject.Find("cab1");
    }

    /// <summary>
    /// Waits 0.1 seconds, then adds 1 while speed is at most 15, otherwise clamps it to 15, e.g. 15
    /// becomes 16, and a later call sets 15.
    /// </summary>
    IEnumerator graduallyIncrease()
    {
        yield return new WaitForSeconds(0.1f);

        if (PlayerPrefs.GetFloat("speed") <= 15)
        {
            PlayerPrefs.SetFloat("speed", PlayerPrefs.GetFloat("speed") + 1);
        }
        else
        {
            PlayerPrefs.SetFloat("speed", 15);
        }
    }
    /// <summary>
    /// Waits one second, then subtracts 0.5 if speed is not negative, so 0.2 can drop to -0.3.
    /// </summary>
    IEnumerator graduallyDecrease()
    {
        yield return new WaitForSeconds(1f);
        if (PlayerPrefs.GetFloat("speed") >= 0)
        {
            PlayerPrefs.SetFloat("speed", PlayerPrefs.GetFloat("speed") - 0.5f);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // waypoints sets speed to 0 in Awake, so this check is held off only while "walk" is 1 or
        // the accelerator has raised speed above 0.
        if (PlayerPrefs.GetFloat("speed") <= 0 && PlayerPrefs.GetInt("walk") == 0)
        {
            PlayerPrefs.SetString("GameOver", "Crash");
            Application.LoadLevel("Game Over");
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            touch = Input.GetTouch(i);
            myRay = Camra.ScreenPointToRay(touch.position);
            if (Physics.Raycast(myRay, out hit))
            {
				if (Input.GetTouch (i).phase == TouchPhase.Began)
				{
					if (hit.collider.gameObject == gameObject) {

						gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.3f);

					}
				}
                if (Input.GetTouch(i).phase == TouchPhase.Stationary && hit.collider.gameObject == gameObject)
                {
                    gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
                    if (engine.GetComponent<AudioSource>().pitch < 1)
                    {
                        engine.GetComponent<AudioSource>().pitch = engine.GetComponent<AudioSource>().pitch + 0.001f;
                    }
                    if (PlayerPrefs.GetFloat("speed") <= 15)
                    {
                        PlayerPrefs.SetFloat("speed", PlayerPrefs.GetFloat("speed") + 0.01f);
                    }
                }
                if (Input.GetTouch(i).phase == TouchPhase.Canceled && hit.collider.gameObject == gameObject)
                {
                    gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);///reset buttons
                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended && hit.collider.gameObject == gameObject)
                {
                    gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);///reset buttons

                }
            }
        }
    }

}
