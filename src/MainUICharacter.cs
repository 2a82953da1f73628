/*
 * Spawns the jump particle under the character's parent with its position and scale, then plays
 * the jump sound.
 */
using UnityEngine;

public class MainUICharacter : MonoBehaviour
{
    [SerializeField]
    private GameObject jumpParticle;
    
    public void Jump()
    {
        var go = Instantiate(jumpParticle, transform.parent);
        var tr = go.transform;
        tr.localScale = transform.localScale;
        tr.position = transform.position;

        AudioManager.Instance.PlaySFX("player_jump");
    }

}
