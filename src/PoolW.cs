using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The traffic pool. Cars are copies of random prefabs, made when no free car is left, and are
/// handed back once behind the player.
/// </summary>
public class PoolW : Single<PoolW>
{
    public int aiNum;                                      // 同时行驶的车辆上限
    public List<CarAI> caraiActive = new List<CarAI>();    // 行驶中的车辆
    private List<CarAI> caraiFree = new List<CarAI>();     // 空闲的车辆
    private GameObject[] prefabs;

    /// <summary>
    /// Starts afresh for the scene: the cars of the scene left behind are gone with it.
    /// </summary>
    public void Init(GameObject[] prefabs, int num)
    {
        this.prefabs = prefabs;
        aiNum = num;
        caraiActive.Clear();
        caraiFree.Clear();
    }

    public CarAI GetAICar()
    {
        CarAI carAI;
        if (caraiFree.Count > 0)
        {
            carAI = caraiFree[Random.Range(0, caraiFree.Count)];
            caraiFree.Remove(carAI);
        }
        else
        {
            carAI = Object.Instantiate(prefabs[Random.Range(0, prefabs.Length)]).GetComponent<CarAI>();
        }
        caraiActive.Add(carAI);
        return carAI;
    }

    public void HideAICar(GameObject go)
    {
        CarAI carAI = go.GetComponent<CarAI>();
        go.SetActive(false);
        // A car can be handed back twice (crash and hide trigger); it is freed once.
        if (caraiActive.Remove(carAI))
        {
            caraiFree.Add(carAI);
        }
    }

    public void AddAINum()
    {
        aiNum++;
    }
}
