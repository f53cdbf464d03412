/*
 * An empty MonoBehaviour subclass that adds nothing of its own.
 */
using UnityEngine;

public class BaseMonoBehaviour : MonoBehaviour {
}
