/*
 * While a touch is held still over this sprite, each frame lowers the pitch of the "cab1" audio
 * source by 0.01 toward 0.2. It also cuts the shared "speed" PlayerPref by 0.08, setting it to 0
 * once it is no longer positive. The sprite dims to 30% alpha when touched and returns to full
 * alpha on release or cancel. Start puts the engine pitch at that 0.2 floor.
 */
using UnityEngine;

public class touchbrake : MonoBehaviour
{
    public Camera Camra;// Ray Cast touch camera
    RaycastHit hit; // physics raycast hit
    Ray myRay;
    public Touch touch;
    GameObject engine;

    int myTouchCount;
    public AudioClip adio;
    // Use this for initialization
    void Start()
    {
        engine = GameObject.Find("cab1");
        engine.GetComponent<AudioSource>().pitch = 0.2f;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            touch = Input.GetTouch(i);
            myRay = Camra.ScreenPointToRay(touch.position);
            if (Physics.Raycast(myRay, out hit))
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began && hit.collider.gameObject == gameObject)
                {
                    gameObject.GetComponent<SpriteRenderer>().color = new  Color(1f, 1f, 1f, 0.3f);
                }
                if (Input.GetTouch(i).phase == TouchPhase.Stationary && hit.collider.gameObject == gameObject)
                {
                    gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
                    // Pitch only steps down while it is above 0.2, so it can end just under the
                    // floor, e.g. 0.205 becomes 0.195.
                    if (engine.GetComponent<AudioSource>().pitch > 0.2)
                    {
                        engine.GetComponent<AudioSource>().pitch = engine.GetComponent<AudioSource>().pitch - 0.01f;
                    }
                    // Speed can go briefly negative and is set to 0 on the next held frame, e.g.
                    // 0.05 becomes -0.03, then 0.
                    if (PlayerPrefs.GetFloat("speed") > 0)
                    {
                        PlayerPrefs.SetFloat("speed", PlayerPrefs.GetFloat("speed") - 0.08f);
                    }
                    else { PlayerPrefs.SetFloat("speed", 0);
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
