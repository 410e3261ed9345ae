/*
 * Takes one grill item from raw to baked. StartBaking enables Update, which adds frame time until
 * BakingTime is reached; BakingComplete then swaps in the cooked material and sets Baked, so the
 * item can be dragged. GrillSpotIndex links the item to its GrillSpot's arrow, timer and
 * particles, and ResetItem hides those and returns the item to raw.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour {
    public Material[] Mats; //0 = Raw, 1 = cooked
    public GrillManager.SecondaryType Type;
    public float BakingTime = 5;
    [HideInInspector]
    public bool Baking;
    [HideInInspector]
    public bool Baked;
    public int GrillSpotIndex = -1;
    private float tim = 0;
    private MeshRenderer MR;
    private GrillManager GM;

    // Use this for initialization
    void Awake () {
        enabled = false;
        GM = FindObjectOfType<GrillManager>();
        MR = GetComponent<MeshRenderer>();
        // With GrillSpotIndex at its default of -1, this only sets the raw material and clears the
        // flags and the timer.
        ResetItem();
    }

    public void Update() {
        if (Baking)
        {
            tim += Time.deltaTime;

            // With the default BakingTime of 5, the item turns baked once about five seconds of
            // frame time have added up.
            if(tim >= BakingTime)
            {
                BakingComplete();
            }
        }
    }
    public void StartBaking() {
        enabled = true;
        Baking = true;
        // GrillSpotIndex must already be set, as ActivateItem does before calling this.
        GM.GrillSpots[GrillSpotIndex].GrillSpotTimer.SetActive(true);
        GM.GrillSpots[GrillSpotIndex].PS.gameObject.SetActive(true);
    }

    public void BakingComplete() {
        enabled = false;
        Baking = false;
        Baked = true;
        tim = 0;
        MR.material = Mats[1];
        GM.GrillSpots[GrillSpotIndex].GrillSpotTimer.SetActive(false);
        GM.AM.Play_BakingDone();
        Debug.Log("BakingComplete");
    }

    public void ResetItem() {
        if (GrillSpotIndex != -1)
        {
            GM.GrillSpots[GrillSpotIndex].GrillSpotArrow.SetActive(false);
            GM.GrillSpots[GrillSpotIndex].GrillSpotTimer.SetActive(false);
            GM.GrillSpots[GrillSpotIndex].PS.gameObject.SetActive(false);
        }
        MR.material = Mats[0];
        enabled = false;
        Baking = false;
        Baked = false;
        tim = 0;
        // -1 marks an item that is not linked to any spot.
        GrillSpotIndex = -1;
    }
    public void ShowItem() {
        gameObject.SetActive(true);
    }
    public void HideItem() {
        gameObject.SetActive(false);
    }
   
}
