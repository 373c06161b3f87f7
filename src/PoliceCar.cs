/*
 * Moves a police car that chases the player. While behind or near the player, it accelerates and
 * keeps its road helper just behind it. Every 0.2 s it raycasts forward from each lane point and
 * steers toward the lane with the farthest hit. Once well ahead, it eases toward the player's
 * speed and slides toward the player's x. Wheels and lights spin each step, the body yaws with the
 * steering, and HideCar blinks a car before returning it to the pool.
 */
using UnityEngine;
using System.Collections;

public class PoliceCar : MonoBehaviour {

    public Transform road;
    public Transform body;
    public Transform Wheel1;
    public Transform Wheel2;
    public Transform BlueLight;
    public Transform RedLight;

    public Transform[] roadWays;
    public float speed;
    public float angle;
    public float angleSpeed;

    public float gotoRoad;
    public int roadId;

    private bool b;
    private bool change;
    private float t;
    private Quaternion target;

    public LineCarControl player;
    private float steer;

    public AudioSource audio;

    /// <summary>
    /// There is one slot per lane, because RayHit writes slot i for roadWays[i]; roadWays therefore
    /// needs at most four entries.
    /// </summary>
    private RaycastHit[] hit = new RaycastHit[4];
    private float dis;
    /// <summary>
    /// d gives hysteresis: the car counts as ahead only past the player's z + 10, then stays in
    /// that mode until it falls back to the player's z.
    /// </summary>
    private float d = 10;
    private LayerMask lm = (1 << 2) + (1 << 10) + (1 << 13);
  
    void Start ()
    {
        audio.Play();
	}
	
	void FixedUpdate ()
    {

        if (transform.position.z > player.transform.position.z + d)
        {
            // Eases toward 0.277 times the player's CurrentSpeed minus 2, so the car settles just
            // under that pace.
            speed = Mathf.Lerp(speed, GameMgr.Instance.GameController.lineCarControl.CurrentSpeed * 0.277f - 2, Time.deltaTime);
            d = 0;
        }
        else
        {
            d = 10;

            speed += Time.deltaTime * 5;

           Vector3 po =  transform.position;
            po.x = road.transform.position.x;
            po.z = transform.position.z - 2;
            road.position = po;
            t += Time.deltaTime;
            if (t > 0.2)
            {
                t = 0;
                RayHit();
            }
        }

        Calu();
        Move();
	}

    private int Calu()
    {
        float distance1 = hit[0].distance;
        int num = 0;
        // Picks the lane whose ray hit farthest, which is the most open lane; ties keep the lower
        // index, e.g. distances 5, 30, 30, 12 give lane 1.
        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].distance > distance1)
            {
                distance1 = hit[i].distance;
                num = i;
            }
        }
        gotoRoad = roadWays[num].position.x;
        dis = hit[num].distance;
        roadId = num;
        return num;
    }

    void Move()
    {
        transform.Translate(Vector3.forward  * speed * Time.deltaTime);

        

        Wheel1.transform.Rotate(Vector3.right, speed);
        Wheel2.transform.Rotate(Vector3.right, speed);

        BlueLight.transform.Rotate(Vector3.up, 10);
        RedLight.transform.Rotate(Vector3.up, 10);

        // Near or behind the player, the car slides at a fixed 5 units/s toward the chosen lane,
        // with a 0.2 dead zone so it does not jitter around the target.
        if (transform.position.z < player.transform.position.z + 10)
        {
            if (transform.position.x - gotoRoad >= 0.2f)
            {
                transform.Translate(-transform.right * Time.deltaTime*5);
                steer = -1;
            }
            else  if (transform.position.x - gotoRoad <= -0.2f)
            {
                transform.Translate( transform.right * Time.deltaTime*5);
                steer = 1;
            }
            else
            {
                steer = 0;
            }
            
        }
        else
        {
            if (transform.position.x - player.transform.position.x >= 0.2f)
            {
                // Ahead of the player, the sideways rate scales with speed, e.g. a speed of 25
                // gives 1 unit per second.
                transform.Translate(-transform.right * Time.deltaTime * speed * 0.04f);
                steer = Mathf.Lerp(steer, -1, Time.deltaTime * 2);
            }
            else if (transform.position.x - player.transform.position.x <= -0.2f)
            {
                transform.Translate(transform.right * Time.deltaTime * speed * 0.04f);
                steer = Mathf.Lerp(steer, 1, Time.deltaTime * 2);
            }
            else
            {
                steer = Mathf.Lerp(steer, 0, Time.deltaTime * 2);
            }
        }

        // A steer value from -1 to 1 becomes a yaw of up to angle degrees, which the body
        // approaches at a rate set by angleSpeed.
        target = Quaternion.Euler(0, steer * angle, 0);
        body.rotation = Quaternion.Lerp(body.rotation, target, Time.deltaTime * angleSpeed);
    }

    //射线检测保持所有车
    void RayHit()
    {

        for (int i = 0; i < roadWays.Length; i++)
        {

            if (Physics.Raycast(roadWays[i].position, Vector3.forward, out hit[i], 1000, lm))
            { 
                Debug.DrawRay(roadWays[i].position, (Vector3.forward * hit[i].distance), Color.red);
            }
        }
    }

    IEnumerator HideCar(GameObject go)
    {

        go.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        go.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        go.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        go.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        PoolW.Instance.HideAICar(go);
    }
}
