/*
 * The break feedback of one floor block. Floor plays HitSound on every hit and BrokenEffect with
 * BrokenSound when the block breaks; Building plays its lowest floor's OnGroundSound when it lands.
 * Each block's subclass overrides the hooks it needs; the base does nothing.
 */
using UnityEngine;

public class FloorBreakEffect : MonoBehaviour
{
    public virtual void BrokenEffect()
    {
    }

    public virtual void BrokenSound()
    {
    }

    public virtual void HitSound()
    {
    }

    public virtual void OnGroundSound()
    {
    }
}
