using UnityEngine;

public class LookAtCamera : MonoBehaviour {
    public Transform LOOK;

    private void Start()
    {
      
    }


    // Update is called once per frame
    void Update () {
        // LookAt aims the forward axis at LOOK; the 180-degree turn about Y makes the back face it
        // instead.
        transform.LookAt(LOOK, Vector3.up);
        transform.Rotate(0, 180, 0);
    }
}
