using UnityEngine;

/// <summary>
/// Near-miss zone beside the player's car: a traffic car that passes through it
/// without a crash counts a miss and flashes the star.
/// </summary>
public class TriggerStar : MonoBehaviour
{
    public GameObject go;
    public float showTime = 1;

    private float timer;

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("AI") && GameMgr.Instance.GameController.start && !GameMgr.Instance.over)
        {
            GameMgr.Instance.GameController.miss++;
            go.SetActive(true);
            timer = showTime;
        }
    }

    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                go.SetActive(false);
            }
        }
    }
}
