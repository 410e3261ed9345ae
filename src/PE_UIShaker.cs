/*
 * Swings its object back and forth about z at 120 degrees per second, reversing near plus or minus
 * 30 degrees.
 */
using UnityEngine;

public class PE_UIShaker : MonoBehaviour
{
    private float RotateAmount = 45;
    private bool RotLeft = false;
    private float start;
    private Transform Tr;

    // Use this for initialization
    void Start()
    {
        Tr = transform;
        start = transform.eulerAngles.z;
    }

    // Update is called once per frame
    void Update()
    {
        if (RotLeft)
        {
            Tr.Rotate(0, 0, 120 * Time.deltaTime);
            // Euler z wraps into 0–360, so the left turn stops between 30 and 60 and the right
            // turn between 300 and 330, that is -60 to -30.
            if (Tr.eulerAngles.z > 30)
            {
                if (Tr.eulerAngles.z < 60)
                {
                    RotLeft = false;
                }
            }
        }
        else
        {
            Tr.Rotate(0, 0, -120 * Time.deltaTime);
            if (Tr.eulerAngles.z < 330)
            {
                if (Tr.eulerAngles.z > 300)
                {
                    RotLeft = true;
                }
            }
        }
    }
}
