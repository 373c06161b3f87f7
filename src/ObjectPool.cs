using System;

/// <summary>
/// One entry of an ObjectPoolList asset.
/// </summary>
[Serializable]
public class ObjectPool
{
}
