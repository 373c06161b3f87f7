/*
 * Slowly and randomly bends the curved world by writing the controller's X and Y bend values every
 * frame. After a random start delay of 3 to 6 seconds, StartMono picks a direction and a target
 * for each axis. Each axis then moves toward its target, waits a random 0 to 5 seconds, and picks
 * a new target on the other side of zero. Both axes share one step size derived from speed.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class CurvedWorld : MonoBehaviour
{
    public CurvedWorld_Controller curvedWorld_Controller;

    bool y_add;
    bool x_add;
    float targetX;
    float targetY;
    public float maxX;
    public float maxY;
    public float speed;
    float speedXtime;
    float waitXtime;
    float waitYtime;

    float waitXtimer;
    float waitYtimer;

    bool start;
    float startTimer;
    float startTime;

    private void Start()
    {
        startTime = Random.Range(3, 6f);
    }

    void StartMono()
    {
        // The int overload returns 0 to 9, so only 6 to 9 pass, giving about a 40% chance of
        // bending upward.
        y_add = Random.Range(0, 10) > 5;
        x_add = Random.Range(0, 10) > 5;

        if (y_add)
            targetY = Random.Range(0, maxY);
        else
            targetY = Random.Range(-maxY, 0);

        if (x_add)
            targetX = Random.Range(0, maxX);
        else
            targetX = Random.Range(-2,0);

        waitXtime = Random.Range(0, 5f);
        waitYtime = Random.Range(0, 5f);
    }

    void Update()
    {
        if (start)
        {
            // Converts speed to a per-frame step. For example, with speed 50 at 60 fps, the step
            // is 50 × 0.01 / 60 ≈ 0.0083 per frame.
            speedXtime = Time.deltaTime * speed*0.01f;
            if (y_add)
            {
                // Once the bend reaches or passes the target, it holds there until waitYtime runs
                // out, then reverses toward a fresh target of the opposite sign.
                if (curvedWorld_Controller._V_CW_Bend_Y >= targetY)
                {
                    waitYtimer += Time.deltaTime;
                    if (waitYtimer > waitYtime)
                    {
                        targetY = Random.Range(-maxY, 0);
                        y_add = false;
                        waitYtimer = 0;
                        waitYtime = Random.Range(0, 5f);
                    }
                }
                else
                    curvedWorld_Controller._V_CW_Bend_Y += speedXtime;
            }
            else
            {
                if (curvedWorld_Controller._V_CW_Bend_Y <= targetY)
                {
                    waitYtimer += Time.deltaTime;
                    if (waitYtimer > waitYtime)
                    {
                        targetY = Random.Range(0, maxY);
                        y_add = true;
                        waitYtimer = 0;
                        waitYtime = Random.Range(0, 5f);
                    }
                }
                else
                    curvedWorld_Controller._V_CW_Bend_Y -= speedXtime;
            }

            if (x_add)
            {
                // The X axis follows the same hold-then-reverse cycle as Y, using its own timer
                // and its own wait time.
                if (curvedWorld_Controller._V_CW_Bend_X >= targetX)
                {
                    waitXtimer += Time.deltaTime;
                    if (waitXtimer > waitXtime)
                    {
                        targetX = Random.Range(-2, 0);
                        x_add = false;
                        waitXtimer = 0;
                        waitXtime = Random.Range(0, 5f);
                    }
                }
                else
                    curvedWorld_Controller._V_CW_Bend_X += speedXtime;
            }
            else
            {
                if (curvedWorld_Controller._V_CW_Bend_X <= targetX)
                {
                    waitXtimer+= Time.deltaTime;
                    if (waitXtimer > waitXtime)
                    {
                        targetX = Random.Range(0, maxX);
                        x_add = true;
                        waitXtimer = 0;
                        waitXtime = Random.Range(0, 5f);
                    }
                }
                else
                    curvedWorld_Controller._V_CW_Bend_X -= speedXtime;
            }
        }
        else
        {
            // Until the random start delay elapses, the bends are left untouched.
            startTimer += Time.deltaTime;
            if (startTimer > startTime)
            {
                start = true;
                StartMono();
            }
        }
    }
}
