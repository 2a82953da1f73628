/*
 * OpenPolicy opens the privacy policy page through Application.OpenURL.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour {

	public void OpenPolicy () {
        Application.OpenURL("http://privacy.example/privacyPolicy");   
	}
}
