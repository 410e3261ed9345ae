using UnityEngine;

public class DragItem : MonoBehaviour {
    public GrillManager.AllTypes Type;
    public GrillManager.SecondaryType SecondaryType;
    /// <summary>
    /// The camera position (1 or 2) in which this item can be dragged.
    /// </summary>
    public int DragableInCameraPosition = 1;

    // Update is called once per frame
    void Update () {
        // The copy follows the mouse while it is held, at the depth where it was picked up.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        transform.position = new Vector3(ray.origin.x, ray.origin.y, transform.position.z);
    }
}
