/*
 * Keeps a spawned pet easing toward a target transform every physics step and forwards its data to
 * the player controller. A parented pet eases straight onto the target, a free one eases toward
 * the target plus its offset, and a held pet stays pinned at a fixed world position. When enabled
 * during a game, a coroutine checks the data for the bonus-heart ability, waits for the player to
 * drop to floor height, spawns a heart at the pet and later calls SetHpFour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pet : MonoBehaviour
{
    /// <summary>
    /// The new field hides the inherited transform property, and Awake caches it so each physics
    /// step reads the field instead of looking the component up.
    /// </summary>
    [HideInInspector] public new Transform transform;
    [SerializeField] private Transform targetTrans;
    [SerializeField] private Vector3 offset;
    [SerializeField] private Vector3 holdWorldPosition;
    
    private PetData myData;
    [SerializeField]private bool isHold;

    private void Awake()
    {
        transform = GetComponent<Transform>();
    }

    public void SetPetData(PetData data)
    {
        myData = data;
        if (PlayerController.Instance)
        {
            PlayerController.Instance.SetPetData(myData);
        }
    }
    
    public void SetTargetTrans(Transform trans)
    {
        targetTrans = trans;
    }

    private void FixedUpdate()
    {
        if (targetTrans == null){return;}

        if (transform.parent != null)
        {
            // The factor Time.fixedDeltaTime * 6 closes 12% of the remaining gap per step at a
            // 0.02 s step, so the pet trails smoothly; parented pets ignore the offset.
            transform.position = Vector3.Lerp(transform.position, targetTrans.position, Time.fixedDeltaTime * 6);
            return;
        }
        if (isHold)
        {
            transform.position = holdWorldPosition;
            return;
        }
        transform.position = Vector3.Lerp(transform.position, targetTrans.position + offset, Time.fixedDeltaTime * 6);
    }

    #region 펫 당근 획득

    void OnEnable()
    {
        if(GameManager.Instance != null)
            StartCoroutine(WaitCharacterFloor());
    }

    /// <summary>
    /// PetSpawner calls SetPetData only after Instantiate has already run OnEnable, so the first
    /// wait gives myData time to be set before it is read.
    /// </summary>
    IEnumerator WaitCharacterFloor()
    {
        yield return new WaitForSeconds(0.5f);

        bool isHave = false;
        for(int i =0; i < myData.petAbilitys.Length; i++)
        {
            if(myData.petAbilitys[i] == EPetAbility.BONUSHEART)
            {
                isHave = true;
            }
        }
        if (!isHave) yield break;

        // Polls every frame until the player's height reaches -2.9 or lower.
        yield return new WaitUntil(() => PlayerController.Instance.transform.position.y <= -2.9f);
        yield return new WaitForSeconds(0.3f);
        UIGameManager.Instance.HeartGenerate(transform.position);

        yield return new WaitForSeconds(1.45f);
        UIGameManager.Instance.SetHpFour();
    }
    #endregion
}
