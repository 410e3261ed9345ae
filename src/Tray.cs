/*
 * Runs a food tray that slides along negative z to a serving spot, stops there, and later slides
 * along positive x until it leaves. Leaving releases the current customer, spawns another unless
 * the grill manager reports the finish, and destroys the tray. The check methods compare
 * OrderItemInfo entries' Added flags and show an arrow at the first missing item.
 */
using UnityEngine;

[System.Serializable]
public class OrderItemInfo
{
	public GameObject Object;
	public GrillManager.AllTypes Type;
	public GrillManager.SecondaryType SecondaryType;
	public bool IsNeeded = false;
	public bool Added;
}

public class Tray : MonoBehaviour
{

	public OrderItemInfo[] SideOrder;
	public OrderItemInfo[] DrinkOrder;
	public OrderItemInfo[] Burger;
	public OrderItemInfo[] SideOrders = new OrderItemInfo[1];
	public GrillManager.SecondaryType MeatType;
	public bool TrayInPlace = false;
	GrillManager GM;
	bool TrayIsFailed = false;

	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < Burger.Length; i++) {
			if (Burger [i].Type == GrillManager.AllTypes.Baked_Product) {
				// Only the first Baked_Product entry sets MeatType; with none, the inspector value
				// stays.
				MeatType = Burger [i].SecondaryType;
				break;
			}
		}
		GM = FindObjectOfType<GrillManager> ();
		CheckMainCourse ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (TrayInPlace == false) {
			transform.Translate (0, 0, -1f * Time.deltaTime, Space.World);
		}
		if (TrayInPlace == true) {
			transform.Translate (1f * Time.deltaTime, 0, 0, Space.World);
		}

		// Below z 4.823 the component disables itself, so Update halts until CheckSideOrders
		// succeeds or TrayFailed re-enables it.
		if (transform.position.z < 4.823f && TrayInPlace == false) {
			TrayInPlace = true; 
			this.enabled = false;
		} else if (TrayInPlace == true) {
			if (transform.position.x > 6.5f) {
				if (GM.CurrentCustomer != null) {
					GM.CurrentCustomer.StartMoving ();
				}
				if (GM.CheckForFinish () == false) {
					GM.SpawnCustomer ();
				}
				Destroy (this.gameObject);
			}
		}
	}

	public void ResetTray ()
	{
		for (int i = 0; i < SideOrder.Length; i++) {
			SideOrder [i].Object.SetActive (false);
		}
		for (int i = 0; i < DrinkOrder.Length; i++) {
			DrinkOrder[i].Object.SetActive (false);
		}
		for (int i = 0; i < Burger.Length; i++) {
			Burger [i].Object.SetActive (false);
		}
	}

	public void TrayFailed ()
	{
		TrayIsFailed = true;
		GM.LastMenuFailed = true;
		this.enabled = true;
	}

	public bool CheckSideOrders ()
	{
		bool IsSucceed = true;
		// Only the first missing side order gets an arrow; an empty array counts as success.
		for (int i = 0; i < SideOrders.Length; i++) {
			if (SideOrders [i].Added == false) {
				IsSucceed = false;
				GM.GAM.ShowNeededArrow (SideOrders [i].Type, SideOrders [i].SecondaryType);
				break;
			}
		}
		if (IsSucceed) {
			this.enabled = true;
			GM.GAM.HideAllArrows ();
		}
		return IsSucceed;
	}

	public bool CheckMainCourse ()
	{
		bool IsSucceed = true;
		for (int i = 0; i < Burger.Length; i++) {
			// While GM is null, missing items are skipped and the result is true.
			if (Burger [i].Added == false && GM != null) {
				IsSucceed = false;
				GM.GAM.ShowNeededArrow (Burger [i].Type, Burger [i].SecondaryType);
				break;
			}
		}
		return IsSucceed;
	}
}
