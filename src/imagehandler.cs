/*
 * Picks one object tagged "1" at random, keeps only it active with its sprite made transparent,
 * and on a mouse release over a collider under the hud camera ray, opens a store page chosen by
 * that collider's object name, then destroys this object.
 */
using UnityEngine;

public class imagehandler : MonoBehaviour {
	public GameObject[] images;
	public GameObject currentimage;
	int index;
	private RaycastHit hit;
	private Ray myRay;
	public Camera hud;
	// Use this for initialization
	void Start () {
		// At least one object must carry the tag; with none, Random.Range(0, 0) returns 0 and
		// images[0] is out of range.
		images = GameObject.FindGameObjectsWithTag ("1");
		index = Random.Range (0, images.Length);
		currentimage = images [index];
		// Alpha 0 hides the chosen sprite while its object stays active.
		currentimage.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);

		Debug.Log(currentimage.name);
		for (int i = 0; i < images.Length; i++) {
			// With three images and index 1, only images[1] stays active.
			images [i].SetActive (i == index);
				}
	}
	// Update is called once per frame
	void Update () {

		myRay = hud.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (myRay, out hit)) {

			// The release counts only if the ray hits a 3D collider in that same frame.
			if (Input.GetMouseButtonUp (0)) {
				buttonFunctions (hit);
			}
		}
	}
	private void buttonFunctions(RaycastHit mhit){
		if (mhit.collider.gameObject.name == "Extreme Forklift") {
			Application.OpenURL ("https://store.example/app/forklift-game");
			// Destroying this object ends its Update calls, so no further clicks are handled.
			Destroy (gameObject);

		}
		if (mhit.collider.gameObject.name == "Garbage Truck") {
			Application.OpenURL ("https://store.example/app/garbage-truck-game");
			Destroy (gameObject);
		}
		if (mhit.collider.gameObject.name == "Snow Truck") {
			Application.OpenURL ("https://store.example/app/snow-truck-game");
			Destroy (gameObject);
		}
	}
}
