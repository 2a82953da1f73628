/*
 * Switches to DemoScene as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GoToDemeScene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        SceneManager.LoadScene("DemoScene");
    }

}
