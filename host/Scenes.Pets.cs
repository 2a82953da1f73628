// The main menu's pet page: pet slots, pet info, the pet chest.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void PetPage(UIMainManager ui, RectTransform canvas, UI_Pet pet, Transform prefabs)
    {
        Kids(pet, "contentTrans=NormalPets contentUniqueTrans=UniquePets contentLegendaryTrans=LegendaryPets infoObj=PetInfo"
            + " messageObj=NoPetMessage legendLeftArrowImage=LeftArrow legendRightArrowImage=RightArrow petSpawner=PetSpawner"
            + " getButtonObj=GetPetButton getFullButtonObj=GetPetFull gachaObject=PetGacha");
        Kids(pet, "selectedPetIconImage=PetIcon selectedPetNameText=PetName selectedPetContentText=PetContent", pet.transform.Find("PetInfo"));
        Kids(pet, "petSlotSrc=PetSlot petLegendSlotSrc=LegendPetSlot", prefabs);
        foreach (string src in new[] { "petSlotSrc", "petLegendSlotSrc" })
        {
            PetSlot slot = Comp<PetSlot>(G(pet, src));
            Kids(slot, "slotBackGround=Background petIcon=Icon eggIconObj=Egg selectedObj=Selected nameText=Name adsText=AdLabel");
            OnClick(slot.gameObject, slot.SelectThis);
        }

    }
}
