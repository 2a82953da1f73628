/*
 * Public steps of the thunder skill's effects. The bomb step shakes the camera, plays a sound,
 * spawns a bomb 0.8 units above this object and makes the player raycast-attack the floor. The
 * other steps spawn dust at the camera's position, flash the screen, or make the player blink or
 * turn white.
 */
using UnityEngine;

public class ThunderParticle : MonoBehaviour
{
    [SerializeField] private GameObject thunderBombSrc;
    [SerializeField] private GameObject thunderDustSrc;

    public void ThunderBomb() {
        GameManager.Instance.ShakeRotateCamera(15, 0.7f);
        AudioManager.Instance.PlaySFX("player_skill_thunder_bomb");
        Instantiate(thunderBombSrc, transform.position + Vector3.up * 0.8f, Quaternion.identity);
        PlayerController.Instance.AttackFloorRayCast(3, 1.5f);
    }

    public void ThunderDust() {
        var pos = Camera.main.transform.position;
        // z is zeroed so the dust spawns at depth 0 rather than at the camera's depth.
        pos.z = 0;
        Instantiate(thunderDustSrc, pos, Quaternion.Euler(0, 0, -90));
    }

    public void Blink() {
        UIGameManager.Instance.FlashScreen(0.2f, 0.2f);
    }

    public void BlinkShort() {
        UIGameManager.Instance.FlashScreen(0.15f, 0.08f);
    }

    public void OnCharacterBlink() {
        PlayerController.Instance.CharacterBlink();
    }

    public void OnCharacterWhite() {
        PlayerController.Instance.SetCharacterWhite(1.0f);
    }
}
