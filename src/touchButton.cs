/*
 * Reads taps through a touch camera. Lifting a finger over the "pause" collider opens the pause
 * dialog. Lifting it over any "gear"-tagged collider advances a PlayerPrefs index 0→1→2→0, copies
 * it into "gearState" and shows the matching one of three gear objects. Update also hides the map
 * camera and restarts a four-second coroutine that shows it again, whenever "change" is 1 and
 * "Vehicle" is above 4. Start resets both gear keys to 0.
 */
using UnityEngine;
using System.Collections;


public class touchButton : MonoBehaviour
{
    public GameObject carsrpite;
    public Camera Camra;// Ray Cast touch camera
    public Camera mapcam;// map view camera
    RaycastHit hit; // physics raycast hit
    Ray myRay;
    public Touch touch;
    public GameObject[] gearPositions;
    public GameObject pauseDialog;

    int myTouchIndex;
    public AudioClip adio;
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("gearState", 0);
        PlayerPrefs.SetInt("index", 0);
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(4);
        mapcam.gameObject.SetActive(true);
    }
    void Update()
    {
        if (PlayerPrefs.GetInt("change") == 1 && PlayerPrefs.GetInt("Vehicle") > 4)
        {
            mapcam.gameObject.SetActive(false);
            // This restarts on every frame while the condition holds, so the map camera reappears
            // only four seconds after the condition stops holding.
            StopCoroutine("wait");
            StartCoroutine("wait");
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            touch = Input.GetTouch(i);
            myRay = Camra.ScreenPointToRay(touch.position);
            if (Physics.Raycast(myRay, out hit))
            {
                if (touch.phase == TouchPhase.Began)
                {
                    // Remembers which touch index began over a collider; the release below acts
                    // only for that same index.
                    myTouchIndex = i;
                }
                if (myTouchIndex == i && touch.phase == TouchPhase.Ended)
                {
                    if (hit.collider.name == "pause")
                    {
                        pauseDialog.SetActive(true);
                    }
                    if (hit.collider.tag == "gear")
                    {
                        if (PlayerPrefs.GetInt("index") == 0)
                        {
                            PlayerPrefs.SetInt("index", PlayerPrefs.GetInt("index") + 1);

                        }
                        else if (PlayerPrefs.GetInt("index") == 1)
                        {
                            PlayerPrefs.SetInt("index", 2);
                        }
                        else if (PlayerPrefs.GetInt("index") == 2)
                        {
                            PlayerPrefs.SetInt("index", 0);
                        }
                        setfalse();

                        gearSet(PlayerPrefs.GetInt("index"));
                        // gearPositions needs at least three entries, because setfalse hides
                        // indices 0 to 2 and this index is always one of them.
                        gearPositions[PlayerPrefs.GetInt("index")].SetActive(true);
                    }
                }
            }
        }
    }
    void setfalse()
    {
        for (int i = 0; i < 3; i++)
        {
            gearPositions[i].SetActive(false);
        }
    }
    void gearSet(int indx)
    {
        switch (indx)
        {
            case 0:
                PlayerPrefs.SetInt("gearState", 0);
                break;
            case 1:
                PlayerPrefs.SetInt("gearState", 1);
                break;
            case 2:
                PlayerPrefs.SetInt("gearState", 2);
                break;
            default:
                // Reached for any index outside 0 to 2; gearState then keeps its previous value.
                Debug.Log("Error");
                break;
        }
    }
}
