/*
 * Hides the boss object and starts every assigned particle system at once when Bomb is called.
 */
using UnityEngine;

public class DevilDestroyEffect : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem[] particles;
    [SerializeField]
    private GameObject bossObj;

    public void Bomb()
    {
        bossObj.SetActive(false);

        foreach (var particle in particles)
        {
            particle.Play();
        }
    }
}
