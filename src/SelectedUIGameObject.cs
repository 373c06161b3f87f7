/*
 * Declares an empty MonoBehaviour with no fields or behavior of its own.
 */
using DG.Tweening;
using UnityEngine;

public class SelectedUIGameObject : MonoBehaviour {
}
