/*
 * Shares a fixed subject and store link. On Android it builds a plain-text send intent through JNI
 * and shows the system chooser from Unity's current activity. On iOS it opens a mailto link
 * instead.
 */
using UnityEngine;
using System.Collections;

public class ShareAndRate : MonoBehaviour 
{
string subject = "Train Rush Simulator 2018";
          string body =  "https://play.google.com/store/apps/details?id=com.example.trainrush";


     public void OnAndroidTextSharingClick()
     {
          StartCoroutine(ShareAndroidText());
     }


     IEnumerator ShareAndroidText()
     {
          yield return new WaitForEndOfFrame();
 
          AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
          AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
          // The Intent setters return the intent itself, which is why the generic Call is used.
          // Their results are discarded because intentObject is changed in place.
          intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
          intentObject.Call<AndroidJavaObject>("setType", "text/plain");
          intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
          intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
 
          AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
          AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
 
          // The chooser wraps the intent so the user picks the target app, with "Share Via" as its
          // title.
          AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
          currentActivity.Call("startActivity", jChooser);
     }
 
     public void OniOSTextSharingClick()
     {
          // Both fields are percent-encoded so spaces and URL characters in them, such as the
          // link's "?" and "=", do not break the mailto query.
          Application.OpenURL("mailto:?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + System.Uri.EscapeDataString(body));
     }

public void RateUs()
{
		// The market: scheme asks the device to open its store app directly rather than a web
		// page.
		Application.OpenURL("market://details?id=YOUR_ID");
}


}
