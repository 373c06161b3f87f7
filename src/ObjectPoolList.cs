/*
 * ScriptableObject asset that stores a serialisable list of ObjectPool entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolList : ScriptableObject
{
    public List<ObjectPool> PoolList;
}
