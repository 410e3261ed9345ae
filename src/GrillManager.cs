/*
 * Runs a grill-and-tray game from one MonoBehaviour. Update turns a mouse press into a spawned
 * drag copy of a bowl item or a baked grill item. A mouse release places that item on the current
 * Tray, on a free GrillSpot, or nowhere. Trays come from SpawnTray, either from the chosen Level's
 * dish list or at random, and in free mode a 30-second timer fails a tray left waiting too long.
 * CheckForFinish decides when a finish popup appears, and the popup methods set and clear the
 * shared Paused flag that stops Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Common;
using WelbeVel.Rateme;

public class GrillManager : MonoBehaviour {

    [HideInInspector]
    public GrillCameraManager GCM;
    [HideInInspector]
    public GrillArrowManager GAM;
    [HideInInspector]
    public GrillAudioManager AM;
    //Level selection
    public GameObject LevelSelection;
    /// <summary>
    /// Templates for the dragged copy; SpawnDragObject instantiates the first one whose Type,
    /// SecondaryType and DragableInCameraPosition all match.
    /// </summary>
    public DragItem[] DragableItems;
    /// <summary>
    /// Indexed by the GrillSpotIndex stored in each ItemInfo; Grill_AddItem scans from index 0 and
    /// takes the first free spot.
    /// </summary>
    public GrillSpot[] GrillSpots;
    //Counters
    public int ItemsOnGrill_Burger;
    public int ItemsOnGrill_HotDog;
    public int ItemsOnGrill_FishBurger;
    public int ItemsOnGrill_PanCake;

    public enum AllTypes {
        None,
        Buns,
        Bun_Top,
        Cheese,
        Bacon,
        Tomato,
        Raw_Product,
        Baked_Product,
        Lettuce,
        Slush,
        Soda,
        Milk,
        Coffee,
        Fries,
        Rings,
        Nuggets,
        Banana,
        Onion,
        Strawberry,
        Sugar,
        Chocolate,
        Sirup,
        PancakeMix,
        Donut,
        Chewy,
        FrenchCruller,
        JellyDonut
    }

    /// <summary>
    /// Subtype of an item; on a grill spot None marks the spot as empty, and for baked items it
    /// names the kind of meat or pancake.
    /// </summary>
    public enum SecondaryType
    {
        None,
        Burger,
        HotDog,
        FishBurger,
        Pancake,
        Type_1,
        Type_2,
        Type_3,
        Type_4,
        Type_5,
        Type_6,
        Type_7,
        Type_8,
        Type_9
    }

    /// <summary>
    /// Set only when SpawnDragObject finds a matching template, and DraggingObjectID becomes other
    /// than None only at that moment, which is how DestroyDragObject knows a copy exists.
    /// </summary>
    private GameObject DragObject;
    public AllTypes DraggingObjectID;
    public SecondaryType DraggingObjectSecondaryID;
    /// <summary>
    /// The grill item whose copy is being dragged; it is hidden during the drag and cleared only
    /// when it is moved onto the tray.
    /// </summary>
    private ItemInfo OriginalGrilledObject;
    private string CurrentDraggedItemType;

    public Tray CurrentTray;
    public int CurrentDish;

    //POPUP
    public GameObject POP_Finish;
    public GameObject POP_Finish_2;
    public GameObject POP_Finish_LevelMode;
    public GameObject POP_Start;
    public GameObject POP_Quit;
    public GameObject POP_MoreGames;
    /// <summary>
    /// Starts at -1, so in free mode the first finish popup comes on the third call of
    /// CheckForFinish and later ones on every second call.
    /// </summary>
    private int TraysFinished = -1;

    //Tray Timer
    public GameObject TrayTimerGO;
    /// <summary>
    /// Seconds the current tray has waited in free mode; passing 30 fails the tray.
    /// </summary>
    public float TrayTimer;

    //Customeziation
    public GameObject[] Customers;
    [HideInInspector]
    public DriveTroughCustomers CurrentCustomer;

    /// <summary>
    /// Chooses POP_Finish_2 over POP_Finish for the next free-mode finish popup, and
    /// ShowPOP_Finish_IE clears it afterwards.
    /// </summary>
    [HideInInspector]
    public bool LastMenuFailed;

    // Use this for initialization
    void Awake()
    {
        // GetComponent looks only on this GameObject, so all three helper managers must sit on the
        // same object as this component.
        AM = GetComponent<GrillAudioManager>();
        GCM = GetComponent<GrillCameraManager>();
        GAM = GetComponent<GrillArrowManager>();
    }

    void Start () {
        DragObject = null;
        HidePOP_Finish();
        TrayTimerGO.SetActive(false);
        // Set after HidePOP_Finish, which itself unpauses, so the game waits on the start popup.
        Paused = true;
    }

    //Level Mode
    public bool LevelMode;
    public Level[] Levels;
    /// <summary>
    /// Index into Levels, set by SelectLevel and advanced by NextLevel.
    /// </summary>
    public int CurrentLevel = 1;

    // Update is called once per frame
    void Update () {
        // While paused, neither dragging nor the tray timer advances.
        if (Paused)
        {
            return;
        }

        //Object Dragging
        #region ObjectDraging
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            // Presses and releases are tested with a ray from the main camera through the mouse
            // position, reaching up to 100 units.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.transform.CompareTag("ProductBowl"))
                {
                    ProductBowl PB = hit.transform.GetComponent<ProductBowl>();
                    // A bowl either has a fixed secondary type or takes the current tray's
                    // MeatType, so one bowl can serve whichever meat the tray asks for.
                    if (PB.UseSecondaryTypeFromTray == false)
                    {
                        SpawnDragObject(hit, PB.Type, PB.SecondaryType);
                    }

                    if (PB.UseSecondaryTypeFromTray == true)
                    {
                        SpawnDragObject(hit, PB.Type, CurrentTray.MeatType);
                    }
                }
                //Dragging Grilled Object
                if (hit.transform.CompareTag("BakedProduct"))
                {
                    // Only finished items can be picked up from the grill; the original is hidden,
                    // and a Baked_Product copy carries its Type as the secondary type.
                    if (hit.transform.GetComponent<ItemInfo>().Baked == true) {
                        OriginalGrilledObject = hit.transform.GetComponent<ItemInfo>();
                        OriginalGrilledObject.HideItem();
                        SpawnDragObject(hit, AllTypes.Baked_Product, hit.transform.GetComponent<ItemInfo>().Type);
                    }
                }

                
            }
        }

        // The object under the cursor decides what the release does; whatever it is, the drag copy
        // is destroyed afterwards.
        if (Input.GetMouseButtonUp(0))
        {            
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100)) {
                if (hit.transform.CompareTag("Tray"))
                {
                   
                    // Camera position 1 works on the Burger layers and CheckMainCourse, and
                    // position 2 works on SideOrders and CheckSideOrders.
                    if (GCM.CameraPosition == 1)
                    {
                        // Layers fill in array order. The item goes into the first unadded layer
                        // that matches both its type and secondary type. A needed, unadded layer
                        // that doesn't match ends the search, and unneeded layers are skipped.
                        // Example: if layer 0 is needed Buns not yet added, dropping Cheese stops
                        // at layer 0 and nothing is added.
                        for(int i = 0; i < CurrentTray.Burger.Length;i++)
                        {
                            Debug.Log("CurrentTray.Burger[i].Type: " + CurrentTray.Burger[i].Type + " | CurrentTray.Burger[i].SecondaryType: " + CurrentTray.Burger[i].SecondaryType);
                            if (DraggingObjectID == CurrentTray.Burger[i].Type && DraggingObjectSecondaryID == CurrentTray.Burger[i].SecondaryType && CurrentTray.Burger[i].Added == false)
                            {
                                CurrentTray.Burger[i].Added = true;

                                #region AutoRemoveItemFromGrill
                                //if dragged item is baked item, remove the oringal item from the grill along with arrow image.


                                //Remove Baked Item from grill if necessary
                                if (OriginalGrilledObject != null)
                                {
                                    // A baked meat or pancake moved onto the tray frees its grill
                                    // spot and resets the grill item to raw. It also clears
                                    // OriginalGrilledObject, so the item is not shown again after
                                    // the release.
                                    if (DraggingObjectID == AllTypes.Baked_Product)
                                    {
                                        if (DraggingObjectSecondaryID == SecondaryType.Burger || DraggingObjectSecondaryID == SecondaryType.HotDog || DraggingObjectSecondaryID == SecondaryType.FishBurger || DraggingObjectSecondaryID == SecondaryType.Pancake)
                                        {
                                            Debug.Log(DraggingObjectSecondaryID);
                                            GrillSpots[OriginalGrilledObject.GrillSpotIndex].ResetGrillSpot();
                                            OriginalGrilledObject.ResetItem();
                                            OriginalGrilledObject = null;

                                            // Keeps the per-kind counter in step with the item
                                            // just taken off the grill.
                                            if(DraggingObjectSecondaryID == SecondaryType.Burger)
                                            {
                                                ItemsOnGrill_Burger--;
                                            }
                                            if (DraggingObjectSecondaryID == SecondaryType.HotDog)
                                            {
                                                ItemsOnGrill_HotDog--;
                                            }
                                            if (DraggingObjectSecondaryID == SecondaryType.FishBurger)
                                            {
                                                ItemsOnGrill_FishBurger--;
                                            }
                                            if (DraggingObjectSecondaryID == SecondaryType.Pancake)
                                            {
                                                ItemsOnGrill_PanCake--;
                                            }
                                        }
                                    }
                                }
                                #endregion

                                CurrentTray.Burger[i].Object.SetActive(true);
                                // Once the main course is complete, the tray component is enabled
                                // and all arrows are hidden.
                                if (CurrentTray.CheckMainCourse())
                                {
                                    
                                    CurrentTray.enabled = true;
                                    GAM.HideAllArrows();
                                    Debug.Log("Tray Main Course Finished!");
                                }


                                break;
                            }
                            else if (CurrentTray.Burger[i].Added == false && CurrentTray.Burger[i].IsNeeded == true)
                            {
                                break;
                            }

                        }
                    }

                    if(GCM.CameraPosition == 2)
                    {
                        for(int i = 0; i < CurrentTray.SideOrders.Length; i++)
                        {
                            // Side orders can be added in any order: the first unadded slot of the
                            // same type takes the item, and the secondary type is not compared.
                            if (DraggingObjectID == CurrentTray.SideOrders[i].Type && CurrentTray.SideOrders[i].Added == false)
                            {
                                CurrentTray.SideOrders[i].Added = true;
                                CurrentTray.SideOrders[i].Object.SetActive(true);

                                // When every side order is in, the camera returns to position 1.
                                if (CurrentTray.CheckSideOrders())
                                {
                                    GCM.SwitchCameraPosition(1);
                                    Debug.Log("Tray Side Orders Finished!");
                                }
                                break; 
                            }
                        }
                    }
                }

                
                // Raw products dropped on the grill in position 1 start baking on a free spot;
                // other types dropped there are just discarded with the drag copy.
                if (hit.transform.CompareTag("Grill") && GCM.CameraPosition == 1)
                {
                    if(DraggingObjectID == AllTypes.Raw_Product) {
                        Grill_AddItem(DraggingObjectSecondaryID);
                    }
                }

                

                
            }

            // If the tray did not take the baked item, its original reappears on the grill.
            if(OriginalGrilledObject != null)
            {
                OriginalGrilledObject.ShowItem();
            }

            // Removes the drag copy and resets both dragging IDs to None.
            DestroyDragObject();
            if(GCM.CameraPosition == 1)
            {
                if (CurrentTray!= null)
                {
                    CurrentTray.CheckMainCourse();
                }
            }
            if (GCM.CameraPosition == 2)
            {
                if (CurrentTray != null)
                {
                    CurrentTray.CheckSideOrders();
                }
            }

        }
        #endregion

        //Tray Timer
        if (CurrentTray != null)
        {
            // The timer runs only in free mode, only while the tray is in place, and only while no
            // finish, start or quit popup is open.
            if(LevelMode == false)
            {
                if (CurrentTray.TrayInPlace && POP_Finish_LevelMode.activeSelf == false && POP_Finish.activeSelf == false && POP_Start.activeSelf == false && POP_Quit.activeSelf == false)
                {
                    TrayTimer += Time.deltaTime;

                    if (TrayTimerGO.activeSelf == false)
                    {
                        TrayTimerGO.SetActive(true);
                    }

                    // The fill circle shows how much of the 30 seconds is used: after 15 s it
                    // reads 0.5.
                    TrayTimerGO.transform.Find("FillCircle").GetComponent<Image>().fillAmount = TrayTimer / 30;
                    // After 30 s the timer is reset and hidden, and the tray is failed.
                    if (TrayTimer > 30)
                    {
                        TrayTimer = 0;
                        TrayTimerGO.SetActive(false);
                        CurrentTray.TrayFailed();
                        Debug.Log("Tray Failed!");
                    }
                    
                }
            }
        }
    }


    /// <summary>
    /// Spawns the first template that matches the type, secondary type and current camera position,
    /// placed at the hit point. If none matches, nothing spawns and both IDs stay None from the
    /// DestroyDragObject call.
    /// </summary>
    void SpawnDragObject(RaycastHit hit, AllTypes Type, SecondaryType Secondary = SecondaryType.None) {
        // Clears any earlier copy first, so only one drag object exists at a time.
        DestroyDragObject();
        Debug.Log("Type: " + Type + " | Secondary: " + Secondary);
        for (int i = 0; i < DragableItems.Length; i++) {
            if(DragableItems[i].Type == Type && DragableItems[i].SecondaryType == Secondary && DragableItems[i].DragableInCameraPosition == GCM.CameraPosition)
            {
                DragObject = Instantiate(DragableItems[i].gameObject);
                DragObject.transform.position = hit.point;
                DraggingObjectID = Type;
                DraggingObjectSecondaryID =  Secondary;
                GAM.HideAllArrows();
                GAM.ShowDragArrows();
                AM.Play_Click();
                break;
            }
        }
    }

    void DestroyDragObject() { 
        if(DraggingObjectID != AllTypes.None)
        {
            Destroy(DragObject.gameObject);
        }
        DraggingObjectID = AllTypes.None;
        DraggingObjectSecondaryID = SecondaryType.None;
    }

    //Grill
    public void Grill_AddItem(SecondaryType Type) {
        // Takes the first spot whose CurrentItemType is None and starts the given type baking
        // there; if every spot is taken, it only logs that the grill is full.
        bool MealAdded = false;
        for (int i = 0; i < GrillSpots.Length; i++) {
            if (GrillSpots[i].CurrentItemType == SecondaryType.None)
            {
                GrillSpots[i].ActivateItem(i, Type);
                #region Counters_GrillAndReset
                // The counter raised follows the secondary type of the item being dragged.
                if (DraggingObjectSecondaryID == SecondaryType.Burger)
                {
                    ItemsOnGrill_Burger++;
                }
                if(DraggingObjectSecondaryID == SecondaryType.HotDog)
                {
                    ItemsOnGrill_HotDog++;
                }
                if (DraggingObjectSecondaryID == SecondaryType.FishBurger)
                {
                    ItemsOnGrill_FishBurger++;
                }
                if (DraggingObjectSecondaryID == SecondaryType.Pancake)
                {
                    ItemsOnGrill_PanCake++;
                }
                #endregion
                MealAdded = true;
                break;
            }
        }

        if(!MealAdded)
        {
            Debug.Log("Grill is full!");
        }
        // The baking sound plays whether or not a free spot was found.
        AM.Play_Baking();
    }


    //Finish trays
    public bool CheckForFinish()
    {
        // Returns true only when a finish popup was started.
        bool Result = false;

        if (LevelMode)
        {
            // In level mode the level ends once CurrentDish, which SpawnTray advances, reaches the
            // level's dish count.
            if (CurrentDish >= Levels[CurrentLevel].Dishes.Length)
            {
                Debug.Log("level Finsihed!: " + CurrentLevel);
                // Game_LevelsUnlocked is raised to CurrentLevel + 2 so SelectLevel can open the
                // next level, and it is never lowered. With CurrentLevel 3 and a stored 5, 4 >= 4
                // holds and 5 is written again; with a stored 8 nothing changes. A missing key
                // reads as 0, so finishing level 1 writes 3.
                if (CurrentLevel + 1 >= (PlayerPrefs.GetInt("Game_LevelsUnlocked") - 1))
                {
                    PlayerPrefs.SetInt("Game_LevelsUnlocked", CurrentLevel + 2);
                }
                ShowPOP_Finish();
                Result = true;
            }
        }
        else
        {
            // In free mode every call adds one to the stored TraysFinished total.
            PlayerPrefs.SetInt("TraysFinished", PlayerPrefs.GetInt("TraysFinished") + 1);
            if (PlayerPrefs.GetInt("TraysFinished") > 0)
            {
                // The local count goes from -1 to 0, then 1, then 2; at 2 the popup shows and the
                // count restarts at 0, giving a popup on every second call after that.
                TraysFinished++;
                if (TraysFinished >= 2)
                {
                    TraysFinished = 0;
                    ShowPOP_Finish();
                    Result = true;
                }
            }
        }

        return Result;
    }


    public void SpawnCustomer() {

        // Makes up to 100 random picks looking for an inactive customer. Once i passes 90 and the
        // pick is still taken, Customers[0] is used whether it is active or not.
        for (int i = 0; i < 100; i++) {
           int CustomerSpawnID = Random.Range(0, Customers.Length);
            if (Customers[CustomerSpawnID].activeSelf == false)
            { 
                Customers[CustomerSpawnID].SetActive(true);
                // Each spawned customer is put back at z = -6 before it starts moving.
                Customers[CustomerSpawnID].transform.position = new Vector3(Customers[CustomerSpawnID].transform.position.x, Customers[CustomerSpawnID].transform.position.y, -6);
                Customers[CustomerSpawnID].GetComponent<DriveTroughCustomers>().StartMoving();
                CurrentCustomer = Customers[CustomerSpawnID].GetComponent<DriveTroughCustomers>();
                break;
            }
            if (i > 90)
            {
                Customers[0].SetActive(true);
                Customers[0].transform.position = new Vector3(Customers[0].transform.position.x, Customers[0].transform.position.y, -6);
                Customers[0].GetComponent<DriveTroughCustomers>().StartMoving();
                CurrentCustomer = Customers[0].GetComponent<DriveTroughCustomers>();
                break;
            }
        }
    }


    public void SpawnTray() {

        // In level mode the tray prefab name comes from the level's dish list at CurrentDish,
        // which then moves on. The timer stays hidden because it only runs in free mode.
        if (LevelMode)
        {
            Debug.Log(CurrentDish);
            Debug.Log(CurrentLevel);
            Debug.Log("Grill_Tray_" + Levels[CurrentLevel]);
            Debug.Log("Grill_Tray_" + Levels[CurrentLevel].Dishes[CurrentDish]);
            GameObject SpawnedTray = Instantiate(Resources.Load("Grill_Tray_" + Levels[CurrentLevel].Dishes[CurrentDish]) as GameObject);
            // Every new tray is placed at the same fixed position.
            SpawnedTray.transform.position = new Vector3(5.971f, 0.877f, 6.3f);
            CurrentTray = SpawnedTray.GetComponent<Tray>();
            TrayTimerGO.SetActive(false);
            CurrentDish++;
            AM.Play_NewTray();
        } else
        {
            // Random.Range with int bounds excludes the upper one, so this loads one of
            // Grill_Tray_1 to Grill_Tray_7.
            GameObject SpawnedTray = Instantiate(Resources.Load("Grill_Tray_" + Random.Range(1,8)) as GameObject);
            SpawnedTray.transform.position = new Vector3(5.971f, 0.877f, 6.3f);
            CurrentTray = SpawnedTray.GetComponent<Tray>();
            // Free mode restarts the 30-second timer for each new tray.
            TrayTimer = 0;
            TrayTimerGO.SetActive(true);
            AM.Play_NewTray();
        }


        //Analytics
        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("gameplay", "Trays", "Spawn", 1);
        }
    }

    

    /// <summary>
    /// Moves to the next level and clamps at the last one, so finishing the final level repeats it.
    /// </summary>
    public void NextLevel() {
        HidePOP_Finish_LevelMode();
        CurrentDish = 0;
        CurrentLevel++;
        if(CurrentLevel >= Levels.Length)
        {
            CurrentLevel = Levels.Length - 1;
        }
        SpawnCustomer();
    }

    /// <summary>
    /// Checked at the top of Update; the popup methods set and clear it.
    /// </summary>
    public bool Paused = true;


    //POPUP Handling
    public void HidePOP_Start(bool IsLevelMode)
    {
        // Free mode starts play at once; level mode goes to level selection first, and SelectLevel
        // unpauses on a valid choice.
        POP_Start.SetActive(false);
        LevelMode = IsLevelMode;
        AM.Play_Click();
        if (IsLevelMode == false)
        {
            Paused = false;
            SpawnCustomer();
        }
        else
        {
            ShowLevelSelection();
        }
    }

    public void RateGame()
    {
        Singleton<RatemeHandler>.Instance.SecureShowNow();
        AM.Play_Click();
    }
    public void ShowPOP_Finish()
    {
        // Pauses, shows the popup through ShowPOP_Finish_IE, and returns the camera to position 1.
        Paused = true;
        StartCoroutine(ShowPOP_Finish_IE());
        AM.Play_Finish();
        GCM.SwitchCameraPosition(1);
    }
    public void HidePOP_Finish()
    {
        Paused = false;
        POP_Finish.SetActive(false);
        AM.Play_Click();
    }
    public void HidePOP_Finish_2()
    {
        Paused = false;
        POP_Finish_2.SetActive(false);
        AM.Play_Click();
    }

    public void HidePOP_Finish_LevelMode()
    {
        Paused = false;
        POP_Finish_LevelMode.SetActive(false);
        AM.Play_Click();
    }

    /// <summary>
    /// Waits a frame at a time until the fader has fully covered the screen, then shows an ad and
    /// the popup, then fades back out.
    /// </summary>
    IEnumerator ShowPOP_Finish_IE() {
        ScreenFader Sf = FindObjectOfType<ScreenFader>();
        Sf.StartFadeIn();

        while (Sf.FadingInDone == false)
        {
            yield return null;
        }

        // Ads follow every free-mode finish, and in level mode only from CurrentLevel 2 on.
        if(LevelMode == true && CurrentLevel > 1)
        {
            Sf.ShowAdvertisement();
        }
        else
        {
            if(LevelMode == false)
            {
                Sf.ShowAdvertisement();
            }
        }

        if(LevelMode == true)
        {
            POP_Finish_LevelMode.SetActive(true);
        }
        else
        {
            // In free mode the popup shown depends on whether the last tray failed, and the next
            // customer is spawned while the popup is open.
            if (LastMenuFailed)
            {
                POP_Finish_2.SetActive(true);
            }
            else
            {
                POP_Finish.SetActive(true);
            }
           

            SpawnCustomer();
        }

        // Cleared so that one failure affects only this popup.
        LastMenuFailed = false;
        Sf.StartFadeOut();

    }

    public void ShowPOP_Quit()
    {
        Paused = true;
        POP_MoreGames.SetActive(false);
        POP_Quit.SetActive(true);
        AM.Play_Click();
    }

    public void ShowPOP_MoreGames() {
        Paused = true;
        POP_MoreGames.SetActive(true);
    }

    /// <summary>
    /// From the start popup this opens the more-games popup. From anywhere else it closes every
    /// popup, removes the tray, resets and hides all customers, and returns to the start popup.
    /// </summary>
    public void CloseButton()
    {
        Paused = true;
        if (POP_Start.activeSelf)
        {
            ShowPOP_MoreGames();           
        }
        else
        {
            HidePOP_Finish();
            HidePOP_Finish_2();
            HidePOP_Finish_LevelMode();
            HidePOP_Quit();
            POP_Start.SetActive(true);
            LevelSelection.SetActive(false);
            // Set again because each Hide call above clears Paused.
            Paused = true;
            CurrentDish = 0;
            TraysFinished = 0;
            if (CurrentTray != null)
            {
                Destroy(CurrentTray.gameObject);
            }

            // Each customer is reset and deactivated, so SpawnCustomer can pick it again.
            for (int i = 0; i < Customers.Length; i++)
            {
                Customers[i].GetComponent<DriveTroughCustomers>().Reset();
                Customers[i].SetActive(false);
            }

                
        }
    }

    public void HidePOP_Quit()
    {
        Paused = false;
        POP_Quit.SetActive(false);
        AM.Play_Click();
    }

    /// <summary>
    /// Pauses behind the level list; SelectLevel unpauses when a level is chosen.
    /// </summary>
    public void ShowLevelSelection() {
        HidePOP_Finish_LevelMode();
        Paused = true;
        LevelSelection.SetActive(true);
    }

    // Level selection button: level 1 is always open, a later level once Game_LevelsUnlocked is above it.
    public void SelectLevel(int Level)
    {
        if (Level == 1 || Level < PlayerPrefs.GetInt("Game_LevelsUnlocked"))
        {
            CurrentLevel = Level;
            CurrentDish = 0;
            LevelSelection.SetActive(false);
            Paused = false;
            AM.Play_Click();
            SpawnCustomer();
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void ShowMoregames()
    {
        POP_MoreGames.SetActive(false);
        Singleton<MoreGamesManager>.Instance.Show();
    }

    
    

}
