using UnityEngine;

public class GrillCameraManager : MonoBehaviour {
    /// <summary>
    /// The views of camera position 1 (grill and tray) and 2 (side orders), in that order.
    /// </summary>
    public Transform[] CameraPositions;
    public int CameraPosition = 1;

    public void SwitchCameraPosition(int Position) {
        Camera.main.transform.position = CameraPositions[Position - 1].position;
        CameraPosition = Position;
    }
}
