// The main menu's pet page: pet slots (named "Pet KEY" for commands), pet info, the pet chest (PetGacha
// popup, tapped anywhere) and the PetSpawner beside the main page's hero that shows the equipped pet.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// The start's name for a copy of a slot template, given once the game has filled the copy (Start):
    /// a player picks a slot by its picture, a command by its name.
    public class NameTag : MonoBehaviour
    {
        public Func<GameObject, string> label;
        void Start() { gameObject.name = label(gameObject); }
    }

    static void PetPage(UIMainManager ui, RectTransform canvas, UI_Pet pet, Transform prefabs)
    {
        Kids(pet, "contentTrans=NormalPets contentUniqueTrans=UniquePets contentLegendaryTrans=LegendaryPets -infoObj=PetInfo"
            + " messageObj=NoPetMessage legendLeftArrowImage=LeftArrow legendRightArrowImage=RightArrow"
            + " getButtonObj=GetPetButton>PetGaCha -getFullButtonObj=GetPetFull -gachaObject=PetGacha");
        Kids(pet, "selectedPetIconImage=PetIcon selectedPetNameText=PetName selectedPetContentText=PetContent", pet.transform.Find("PetInfo"));
        Set(pet, "petSpawner", Go("PetSpawner", G(ui, "mainCharAnim").transform.parent, typeof(PetSpawner)));
        Kids(pet, "petSlotSrc=PetSlot petLegendSlotSrc=LegendPetSlot", prefabs);
        FieldInfo myPet = typeof(PetSlot).GetField("myPet", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (string src in new[] { "petSlotSrc", "petLegendSlotSrc" })
        {
            PetSlot slot = Comp<PetSlot>(G(pet, src));
            Kids(slot, "slotBackGround=Background petIcon=Icon eggIconObj=Egg selectedObj=Selected nameText=Name adsText=AdLabel");
            slot.adsText.text = "AD";
            OnClick(slot.gameObject, slot.SelectThis);
            Comp<NameTag>(slot.gameObject).label = g => "Pet " + ((PetData)myPet.GetValue(g.GetComponent<PetSlot>())).key;
        }

        // The chest: tapping anywhere on it (IPointerDownHandler) knocks the egg's count down; the pet appears at PetSpawnPoint.
        PetGacha gacha = Comp<PetGacha>(G(pet, "gachaObject"));
        Kids(gacha, "numberParentTrans=Numbers petSpawnParentTrans=PetSpawnPoint eggTrans=Egg countText=Count -getPetNameText=PetName"
            + " getPetParticle=GetPetParticle -closeBtnObj=GachaCloseButton>Close");
        Set(gacha, "petSpawnDisableObjs", new[] { G(gacha, "eggTrans"), G(gacha, "countText") });
        GameObject number = Go("DamageNumber", prefabs, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(DamageText), typeof(AutoDestroy));
        Set(gacha, "textObj", number);

        // CenterMessage's prefab, unless the main menu's builder made one already.
        if (G(ui, "messageSrc") == null) Set(ui, "messageSrc", Go("Message", prefabs, typeof(Text), typeof(Message), typeof(AutoDestroy)));
    }
}
