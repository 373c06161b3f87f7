/*
 * Plain record of one level's best time, index, lock flag, name and stars.
 */
using UnityEngine;

public class Level {
    public float BestTime;
    public int Index;
    public bool Lock;
    public string Name;
    public int Star;
}
