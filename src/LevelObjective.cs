/*
 * A component with no members, so adding one only marks the object.
 */
using UnityEngine;

public class LevelObjective : MonoBehaviour {
}
