/*
 * Declares an empty component that is the monster prefab's type.
 */
using UnityEngine;

public class Monster : MonoBehaviour {
}
