/*
 * Spawns the equipped pet's prefab at this object and binds it to follow this transform, replacing
 * any pet spawned earlier; NONE, START and END spawn nothing.
 */
using UnityEngine;
using DG.Tweening;

public class PetSpawner : MonoBehaviour
{
    private GameObject prevSpawnObj;
    public bool parentSetThis = true;
    private void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        // The old pet is destroyed before the key check, so unequipping removes the pet from view.
        if (prevSpawnObj != null)
            Destroy(prevSpawnObj);
        EPet ePetType = PlayerInfo.Instance.myData.myPet;
        if (ePetType == EPet.NONE) return;
        if (ePetType == EPet.START) return;
        if (ePetType == EPet.END) return;
        PetData petData = DataManager.Instance.GetPetData(ePetType);
        GameObject petPrefabs = petData.petPrefabs;
        GameObject spawnPet;
        
        // A parented pet eases straight onto this position and ignores its offset; an unparented
        // one follows with its offset.
        if (parentSetThis)
        {
            spawnPet = Instantiate(petPrefabs, transform.position, Quaternion.identity, transform);
        }
        else
        {
            spawnPet = Instantiate(petPrefabs, transform.position, Quaternion.identity);
        }
        
        prevSpawnObj = spawnPet;
        
        Pet pet = spawnPet.GetComponent<Pet>();
        // This runs after Instantiate has already enabled the pet, and it also forwards the data
        // to PlayerController.
        pet.SetPetData(petData);
        pet.SetTargetTrans(transform);
    }
}
