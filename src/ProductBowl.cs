/*
 * Marks a clickable bowl with the item type and secondary type it hands to a drag.
 */
using UnityEngine;

public class ProductBowl : MonoBehaviour {
    public GameObject Arrow;
    public GrillManager.AllTypes Type;
    public GrillManager.SecondaryType SecondaryType;
    public bool UseSecondaryTypeFromTray;
    // Use this for initialization
    void Start () {
		
	}
}
