/*
 * Turns its object by Speed degrees per frame on each chosen axis. It can first wait a random
 * delay, and it can reverse direction every PingPongTime.
 */
using UnityEngine;

public class Rotator : MonoBehaviour

{

    public float Speed = 1.0f;
    public bool RotateX;
    public bool RotateY;
    public bool RotateZ;
    public bool PingPong;
    public float PingPongTime = 1.0f;
    public bool Rotleft;
    private float tim;

    public bool RandomWait;
    private float RandomWaitTimer;
    private float RandomWaitTime;

    // Use this for initialization
    void Start()
    {
        if (PingPong == true)
        {
            // Starting halfway makes the first swing half as long, so later full swings go evenly
            // to either side of the start. With PingPongTime 1, the first flip comes after tim
            // grows by 0.5, and each later one after a further 1.
            tim = PingPongTime / 2;
        }
        // A delay between 0 and 2 seconds, used only when RandomWait is set.
        RandomWaitTime = Random.Range(0.0f, 2f);
    }
    // Update is called once per frame
    void Update()
    {
        if (RandomWait)
        {
            RandomWaitTimer += Time.deltaTime;
            if(RandomWaitTimer > RandomWaitTime)
            {
                RandomWaitTimer = 0;
                RandomWait = false;
            }
        }

        if (RandomWait)
        {
            return;
        }

        if (PingPong)
        {
            tim += Time.fixedDeltaTime;
            if (tim > PingPongTime)
            {
                tim = 0;
                Rotleft = !Rotleft;
            }
        }
        // Rotation is not scaled by time, so Speed is degrees per frame.
        if (RotateX == true)
        {
            if (Rotleft == true)
            {
                transform.Rotate(Speed, 0, 0, Space.Self);
            }
            else
            {
                transform.Rotate(-Speed, 0, 0, Space.Self);
            }
        }

        if (RotateY == true)
        {
            if (Rotleft == true)
            {
                transform.Rotate(0, Speed, 0, Space.Self);
            }
            else
            {
                transform.Rotate(0, -Speed, 0, Space.Self);
            }
        }

        if (RotateZ == true)
        {
            if (Rotleft == true)
            {
                transform.Rotate(0, 0, Speed, Space.Self);
            }
            else
            {
                transform.Rotate(0, 0, -Speed, Space.Self);
            }
        }


    }
}
