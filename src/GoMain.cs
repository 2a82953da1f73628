/*
 * Loads MainUI in the background while the opening animation plays, and switches scenes once that
 * animation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoMain : MonoBehaviour {

    [SerializeField]
    private Animator openingAnim;
	// Use this for initialization
	void Start () {
        StartCoroutine(SceneLoad());
    }

    IEnumerator SceneLoad()
    {
        // 씬 비동기로 로드
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("MainUI");
        // Holding activation keeps the opening on screen even if loading ends first.
        asyncLoad.allowSceneActivation = false;
        // normalizedTime reaches 1 at the end of the state's first pass.
        while (openingAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }
        asyncLoad.allowSceneActivation = true;
        yield break;
    }
}
