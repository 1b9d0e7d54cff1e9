/*
 * Holds static ad unit ids, a game id and a rating link as shared string fields; Start does
 * nothing.
 */
using UnityEngine;

public class GameIds : MonoBehaviour
{
	public static string admobBannerId = "ca-app-pub-0000000000000000/0000000000";
	public static string admobInterstitialId = "ca-app-pub-0000000000000000/0000000000";
	public static string unityId = "UNITY_GAME_ID";

	public static string rateusUrl="";

	// Use this for initialization
	void Start ()
	{
	}
}
