using UnityEngine;

public class DriveTroughCustomers : MonoBehaviour {
    public float Speed = 3;
    public float WindowZ = 0;
    public float OutOfSightZ = 8;
    /// <summary>
    /// 0 = waiting, 1 = driving to the window, 2 = at the window, 3 = driving away.
    /// </summary>
    private int State;
    private GrillManager GM;

    void Awake () {
        GM = FindObjectOfType<GrillManager>();
    }

    // Update is called once per frame
    void Update () {
        if (State == 1) {
            transform.Translate(0, 0, Speed * Time.deltaTime, Space.World);
            // At the window the customer stops and its tray comes.
            if (transform.position.z >= WindowZ) {
                State = 2;
                GM.SpawnTray();
            }
        }
        if (State == 3) {
            transform.Translate(0, 0, Speed * Time.deltaTime, Space.World);
            // Hidden once out of sight, so SpawnCustomer can pick it again.
            if (transform.position.z > OutOfSightZ) {
                Reset();
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Drives to the window; a customer already there drives away.
    /// </summary>
    public void StartMoving() {
        State = State == 2 ? 3 : 1;
    }

    public void Reset() {
        State = 0;
    }
}
