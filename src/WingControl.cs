/*
 * Shows a wing animation only when the player's pet is the Pegasus, and switches it between the
 * "Play" and "Off" animator states depending on whether the character is jumping.
 */
using UnityEngine;
using UnityEngine.UI;

public class WingControl : MonoBehaviour
{
    private Animator anim;
    private void OnEnable()
    {
        // Turns itself off on every activation for any other pet, so LateUpdate never runs for
        // them.
        if(PlayerInfo.Instance.myData.myPet != EPet.PEGASUS)
            gameObject.SetActive(false);
    }

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    private void LateUpdate()
    {       
        // Running in LateUpdate reads the jump flag after this frame's Update calls have set it.
        // The wings show "Off" in the air and "Play" otherwise.
        if (PlayerController.Instance.character.isJump)
        {
            anim.Play("Off");
        }
        else
        {
            anim.Play("Play");
        }
    }

}
