/*
 * Builds four maps with ids 0 to 3 and unlocks the first two, saving that each time. It then makes
 * map 0 current.
 */
using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;

public class MapManager
{
    public static MapManager Instance;
    public List<Map> mapList = new List<Map>();
    public Map currentMap;
    public MapManager()
    {
        Instance = this;
        for (int i = 0; i < 4; i++)
        {
            Map map = new Map(i);
            mapList.Add(map);
        }
        mapList[0].Locked = false;
        mapList[1].Locked = false;
        currentMap = mapList[0];
    }
}
