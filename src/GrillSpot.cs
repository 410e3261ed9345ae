/*
 * Keeps one grill spot. ActivateItem records the item type, shows only the ItemInfo of that type,
 * gives it the spot index and starts it baking. ResetGrillSpot marks the spot free again for
 * Grill_AddItem.
 */
using UnityEngine;

public class GrillSpot : MonoBehaviour {
    public GrillManager.SecondaryType CurrentItemType;
    public ItemInfo[] ItemsInSpot;
    public GameObject GrillSpotArrow;
    public GameObject GrillSpotTimer;
    public ParticleSystem PS;

    public void ActivateItem(int Index,GrillManager.SecondaryType Type) {
        CurrentItemType = Type;
        for(int i = 0; i < ItemsInSpot.Length; i++)
        {
            ItemsInSpot[i].gameObject.SetActive(false);
            if (ItemsInSpot[i].Type == Type)
            {
                ItemsInSpot[i].gameObject.SetActive(true);
                ItemsInSpot[i].GrillSpotIndex = Index;
                ItemsInSpot[i].StartBaking();
            }
        }
    }

    public void ResetGrillSpot() {
        CurrentItemType = GrillManager.SecondaryType.None;
    }
}
