using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's shared objects, read by the bus through instance, and the level's failure.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public Transform[] controls;
	public Transform signals;
	public int xp;
	public Text Xps;
	public Transform UiSprites;

	void Awake ()
	{
		instance = this;
	}

	public void LevelFailed ()
	{
		PlayerPrefs.SetString ("GameOver", "Crash");
		Application.LoadLevel ("Game Over");
	}
}
