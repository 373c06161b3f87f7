using UnityEngine;

/// <summary>
/// A traffic car (tag AI). It drives straight along its own forward at speed (m/s).
/// </summary>
public class CarAI : MonoBehaviour
{
    public float minSpeed = 10;
    public float maxSpeed = 20;
    public float speed;

    /// <summary>
    /// Places the car at a spawn point and starts it. In two-way mode the lanes on the wrong side
    /// (x below -1, as GameController counts it) run against the player.
    /// </summary>
    public void BeforeGetObject(Way way, Vector3 position, Quaternion rotation)
    {
        transform.position = position;
        transform.rotation = rotation;
        if (MapManager.Instance.currentMap.type == ModeType.Two && position.x < -1)
        {
            transform.Rotate(0, 180, 0);
        }
        speed = Random.Range(minSpeed, maxSpeed);
        gameObject.SetActive(true);
    }

    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}
