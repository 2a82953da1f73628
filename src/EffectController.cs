/*
 * Spawns one of four effect prefabs at this object's current position with no rotation, with one
 * public method per prefab so that each can be triggered on its own. The spawned copies get no
 * parent, and this class keeps no reference to them.
 */
using UnityEngine;

public class EffectController : MonoBehaviour
{
    /// <summary>
    /// Each of these fields is used only by the method of the matching name, so an empty field only
    /// affects that one method.
    /// </summary>
    [SerializeField]
    private GameObject idleAttackEffectObj;
    [SerializeField]
    private GameObject attack01EffectObj;
    [SerializeField]
    private GameObject attack02EffectObj;
    [SerializeField]
    private GameObject attack03EffectObj;

    public void IdleAttackEffect()
    {
        Instantiate(idleAttackEffectObj, transform.position, Quaternion.identity);
    }

    public void Attack01Effect()
    {
        Instantiate(attack01EffectObj, transform.position, Quaternion.identity);
    }

    public void Attack02Effect()
    {
        Instantiate(attack02EffectObj, transform.position, Quaternion.identity);
    }

    public void Attack03Effect()
    {
        Instantiate(attack03EffectObj, transform.position, Quaternion.identity);
    }
}
