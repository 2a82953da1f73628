/*
 * Puts a message into a UI Text, falling back to this object's Text when none is assigned, and
 * applies the font LanguageManager returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class Message : MonoBehaviour
{
    [SerializeField]
    private Text myText;

    private void Awake()
    {
        if (myText == null)
        {
            myText = GetComponent<Text>();
        }        
    }

    public void SetText(string msg)
    {
        myText.text = msg;
        myText.font = LanguageManager.instance.getLanguageFont();
    }
}
