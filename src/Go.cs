/*
 * Startup step that waits one frame and then hooks PlayerInfo's extra-data loader onto
 * CrossPromotion's load event. After 1.5 s it loads build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Percent;

public class Go : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(GoGameScene());
    }

    IEnumerator GoGameScene()
    {
        yield return null;
        CrossPromotion.instance.onLoadData += new CrossPromotion.OnLoadDataDelegate(PlayerInfo.Instance.LoadExtraData);
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(1);
    }
}
