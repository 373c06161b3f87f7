/*
 * Abstract base whose subclasses must implement the BeforeGetObject and BeforeHideObject hooks.
 */
using UnityEngine;

public abstract class ReuseableObject : MonoBehaviour
{
    public abstract void BeforeGetObject();
    public abstract void BeforeHideObject();
}
