using UnityEngine;

public class GrillArrowManager : MonoBehaviour {
    public ProductBowl[] Bowls;
    /// <summary>
    /// Arrows to the drop places, shown while a copy is dragged.
    /// </summary>
    public GameObject[] DragArrows;
    private GrillManager GM;

    void Awake () {
        GM = GetComponent<GrillManager>();
    }

    public void HideAllArrows() {
        for (int i = 0; i < Bowls.Length; i++) {
            Bowls[i].Arrow.SetActive(false);
        }
        for (int i = 0; i < GM.GrillSpots.Length; i++) {
            GM.GrillSpots[i].GrillSpotArrow.SetActive(false);
        }
        for (int i = 0; i < DragArrows.Length; i++) {
            DragArrows[i].SetActive(false);
        }
    }

    /// <summary>
    /// Points at the bowl that gives the item. A baked product is pointed at on the grill spot
    /// where it is baked; while none is, at the bowl of the raw product.
    /// </summary>
    public void ShowNeededArrow(GrillManager.AllTypes Type, GrillManager.SecondaryType Secondary) {
        HideAllArrows();
        if (Type == GrillManager.AllTypes.Baked_Product) {
            for (int i = 0; i < GM.GrillSpots.Length; i++) {
                foreach (ItemInfo Item in GM.GrillSpots[i].ItemsInSpot) {
                    if (Item.Type == Secondary && Item.Baked) {
                        GM.GrillSpots[i].GrillSpotArrow.SetActive(true);
                        return;
                    }
                }
            }
            Type = GrillManager.AllTypes.Raw_Product;
        }
        for (int i = 0; i < Bowls.Length; i++) {
            // A bowl that takes its secondary type from the tray gives the tray's MeatType.
            GrillManager.SecondaryType BowlSecondary = Bowls[i].UseSecondaryTypeFromTray ? GM.CurrentTray.MeatType : Bowls[i].SecondaryType;
            if (Bowls[i].Type == Type && BowlSecondary == Secondary) {
                Bowls[i].Arrow.SetActive(true);
                return;
            }
        }
    }

    public void ShowDragArrows() {
        for (int i = 0; i < DragArrows.Length; i++) {
            DragArrows[i].SetActive(true);
        }
    }
}
