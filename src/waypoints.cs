/*
 * Moves a vehicle along chains of waypoint children and keeps game state in PlayerPrefs keys
 * shared with the touch controls. FixedUpdate reads "speed" and casts a ray ahead. It then either
 * steers toward the current waypoint or, when a listed tag or surface name is hit, applies drag.
 * Trigger entries advance the waypoint, rotate among three paths and react to "indi" and "sign"
 * markers. Leaving an "indi" zone fails the level unless "menCount" has reached 4. Signal lights
 * follow "menCount", and touching a "stopSign" collider fails the level.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class waypoints : MonoBehaviour
{
    public float speed = 2.0f;
    /// <summary>
    /// Counts completed paths: 1 selects next, 2 selects next1, and 3 wraps back to next0 and
    /// resets the counter to 0.
    /// </summary>
    int pathCounter;
    private float rayHeight = 0.3f;
    /// <summary>
    /// Child index of target that the vehicle heads for; it is reset to 0 whenever the path
    /// changes.
    /// </summary>
    public int waypoint = 0;
    /// <summary>
    /// Transform whose children are the current path's waypoints, in order; Awake starts it at
    /// next0.
    /// </summary>
    private Transform target;
    public Transform next0;
    public Transform next;
    public Transform next1;
    public float brake;
    public Quaternion rotation;
    public Transform temp;
    public GameObject[] signals;
    public Transform[] uiSprites;
    public GameObject[] platformObjects;
    GameObject score;
    public Transform[] controls;
    RaycastHit hit;
    public Vector3 fwd;

    void Awake()
    {
        target = next0;
        score = GameObject.FindGameObjectWithTag("score");
        // Speed starts at 0 in each scene; the touch accelerator and brake read and write this
        // same key.
        PlayerPrefs.SetFloat("speed", 0);
    }

    void Start()
    {

        PlayerPrefs.SetString("GameOver", "0000");
        // Starts at -1 so the first "indi" entry brings it to 0.
        PlayerPrefs.SetInt("gameC", -1);
        PlayerPrefs.SetInt("menCount", 0);
    }

    void FixedUpdate()
    {

        // Speed comes only from PlayerPrefs, so the touch controls decide how far each step moves.
        speed = PlayerPrefs.GetFloat("speed");

        fwd = transform.TransformDirection(transform.forward);
        // target must have a child at index waypoint, or GetChild fails.
        temp = target.GetChild(waypoint).transform;
        // The ray starts 0.3 units above the pivot and reaches 500 units along forward.
        if (Physics.Raycast(transform.position + Vector3.up * rayHeight, transform.forward, out hit, 500))
        {
            if (hit.collider.tag == "Collider" || hit.collider.tag == "Traffic" || hit.collider.tag == "truck" || hit.collider.tag == "back" || hit.collider.name == "polySurface5" || hit.collider.name == "polySurface26" || hit.collider.name == "polySurface6" || hit.collider.name == "apolySurface27")
            {
                Debug.Log(hit.collider.gameObject.name);
                // A listed obstacle anywhere within 500 units stops steering and translation for
                // this step.
                move(false);
            }
            else
            {
                // With the pause flag set, the vehicle neither moves nor brakes this step.
                if (PlayerPrefs.GetInt("pausemenu") == 0)
                {
                    move(true);
                }
                else
                {

                }
            }

        }
        else
        {
            if (PlayerPrefs.GetInt("pausemenu") == 0)
            {
                move(true);
            }
            else
            {

            }

        }


        // A count of 4 turns on lights 2 and 3 of each signal, turns off 0 and 1, and shows the
        // first two GameManager controls. A count of 0 swaps the lights back; other counts leave
        // them unchanged.
        if (PlayerPrefs.GetInt("menCount") == 4)
        {
            for (int c = 0; c < signals.Length; c++)
            {
                signals[c].transform.GetChild(2).GetComponent<Light>().enabled = true;
                signals[c].transform.GetChild(3).GetComponent<Light>().enabled = true;
                signals[c].transform.GetChild(1).GetComponent<Light>().enabled = false;
                signals[c].transform.GetChild(0).GetComponent<Light>().enabled = false;

            }

            for (int c = 0; c < 2; c++)
            {
                GameManager.instance.controls[c].gameObject.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("menCount") == 0)
        {
            for (int c = 0; c < signals.Length; c++)
            {
                signals[c].transform.GetChild(1).GetComponent<Light>().enabled = true;
                signals[c].transform.GetChild(0).GetComponent<Light>().enabled = true;
                signals[c].transform.GetChild(2).GetComponent<Light>().enabled = false;
                signals[c].transform.GetChild(3).GetComponent<Light>().enabled = false;

            }
        }


    }
    /// <summary>
    /// A stopSign contact shows an interstitial, fails the level and clears menCount.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "stopSign")
        {
            AdsController.instance.ShowIntertestial();
            GameManager.instance.LevelFailed();
            PlayerPrefs.SetInt("menCount", 0);

        }
    }


    void OnTriggerExit(Collider col)
    {
        // Leaving an "indi" zone sets cam to 8, wraps point 7 to 0 and re-enables the first four
        // children of every platform object, so each needs at least four. It then judges menCount.
        if (col.GetComponent<Collider>().tag == "indi")
        {
            PlayerPrefs.SetInt("cam", 8);
            if (PlayerPrefs.GetInt("point") == 7)
            {
                PlayerPrefs.SetInt("point", 0);
            }
            for (int u = 0; u < platformObjects.Length; u++)
            {
                for (int v = 0; v < 4; v++)
                {
                    platformObjects[u].transform.GetChild(v).gameObject.SetActive(true);
                }
            }
            // Fewer than four means failure. Otherwise the signals return to lights 0 and 1, and
            // walk is cleared so the crash check in touchrace applies again.
            if (PlayerPrefs.GetInt("menCount") < 4)
            {
                PlayerPrefs.SetInt("menCount", 0);
                GameManager.instance.LevelFailed();
            }
            else
            {
                for (int c = 0; c < GameManager.instance.signals.childCount; c++)
                {
                    GameManager.instance.signals.transform.GetChild(c).transform.GetChild(0).GetComponent<Light>().enabled = true;
                    GameManager.instance.signals.transform.GetChild(c).transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    GameManager.instance.signals.transform.GetChild(c).transform.GetChild(1).GetComponent<Light>().enabled = true;
                    GameManager.instance.signals.transform.GetChild(c).transform.GetChild(2).GetComponent<Light>().enabled = false;
                    GameManager.instance.signals.transform.GetChild(c).transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                    GameManager.instance.signals.transform.GetChild(c).transform.GetChild(3).GetComponent<Light>().enabled = false;
                }
                PlayerPrefs.SetInt("walk", 0);
                PlayerPrefs.SetInt("menCount", 0);
            }
        }
        if (col.GetComponent<Collider>().tag == "sign")
        {
            // Passing a sign adds 200 to TotalEarning and to GameManager xp and refreshes the XP
            // text. It then plays the exit sign animation at 0.6 speed.
            score.transform.GetComponent<Animation>().Play("scoreAni");

            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") + 200);
            GameManager.instance.xp += 200;
            GameManager.instance.Xps.text = GameManager.instance.xp + " XP's";

			Debug.Log ("ya chala");
            col.GetComponent<Collider>().gameObject.transform.GetChild(0).transform.GetComponent<Animation>().Play("stopSignAnimation 1");
            col.GetComponent<Collider>().gameObject.transform.GetChild(0).transform.GetComponent<Animation>()["stopSignAnimation 1"].speed = 0.6f;
        }
    }

    void Update()
    {
        // Every frame, below 4, each GameManager signal child shows lights 0 and 1 plus light 0's
        // child object. At 4 or more it shows lights 2 and 3 plus light 2's child object. Each
        // signal needs at least four children.
        if (PlayerPrefs.GetInt("menCount") < 4)
        {
            for (int c = 0; c < GameManager.instance.signals.childCount; c++)
            {
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(0).GetComponent<Light>().enabled = true;
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(1).GetComponent<Light>().enabled = true;
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(2).GetComponent<Light>().enabled = false;
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(3).GetComponent<Light>().enabled = false;
            }
        }
        else
        {
            for (int c = 0; c < GameManager.instance.signals.childCount; c++)
            {
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(0).GetComponent<Light>().enabled = false;
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(1).GetComponent<Light>().enabled = false;
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(2).GetComponent<Light>().enabled = true;
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                GameManager.instance.signals.transform.GetChild(c).transform.GetChild(3).GetComponent<Light>().enabled = true;
            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
		// Any trigger entry sets walk to 1, which keeps touchrace from ending the run while speed
		// is 0.
		PlayerPrefs.SetInt("walk", 1);
        if (col.GetComponent<Collider>().tag == "indi")
        {
            PlayerPrefs.SetInt("cam", 3);
            PlayerPrefs.SetInt("menCount", 0);
            // point grows by one per "indi" entry up to 8; leaving at 7 or finishing the third
            // path resets it to 0.
            if (PlayerPrefs.GetInt("point") < 8)
            {

                PlayerPrefs.SetInt("point", PlayerPrefs.GetInt("point") + 1);
            }

            GameManager.instance.UiSprites.transform.GetChild(0).GetComponent<Animation>().Play();
            PlayerPrefs.SetInt("gameC", PlayerPrefs.GetInt("gameC") + 1);
            Debug.Log(PlayerPrefs.GetInt("gameC"));
        }
        if (col.GetComponent<Collider>().tag == "sign")
        {
            GameManager.instance.UiSprites.transform.GetChild(2).GetComponent<Animation>().Play();

            col.GetComponent<Collider>().gameObject.transform.GetChild(0).transform.GetComponent<Animation>().Play("stopSignAnimation");
            col.GetComponent<Collider>().gameObject.transform.GetChild(0).transform.GetComponent<Animation>()["stopSignAnimation"].speed = 0.6f;
        }
        // Reaching the last child of target switches path, e.g. pathCounter 2 becomes 3, which
        // selects next0 and resets point and pathCounter to 0.
        if (col.GetComponent<Collider>().gameObject == target.GetChild(target.childCount - 1).gameObject)
        {

            pathCounter++;
            if (pathCounter == 1)
            {
                target = next;
            }
            else if (pathCounter == 2)
            {
                target = next1;
            }
            else
            {
                target = next0;
                PlayerPrefs.SetInt("point", 0);
                pathCounter = 0;
            }
            waypoint = 0;
        }
        else if (col.GetComponent<Collider>().tag != "indi" && col.GetComponent<Collider>().tag != "sign")
        {
            // Any other trigger advances the waypoint index, whatever object it belongs to.
            waypoint++;
        }
    }
    void move(bool move)
    {
        if (move)
        {
            // Turns toward temp by 5 × deltaTime of the remaining angle, then moves forward in
            // local space by speed × deltaTime. For example, speed 10 at 0.02 s moves 0.2 units.
            rotation = Quaternion.LookRotation(temp.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 5);
            transform.Translate(0, 0, speed * Time.deltaTime);
        }
        else
        {
            // No translation happens here; drag 5 lets the rigidbody slow, and brake is set to
            // four times the mass.
            brake = GetComponent<Rigidbody>().mass * 4;
            GetComponent<Rigidbody>().drag = 5f;
        }
    }
}
