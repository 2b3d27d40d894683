/*
 * Declares an empty MonoBehaviour that adds no fields or behavior of its own.
 */
using UnityEngine;

public class LiveModePathCtr : MonoBehaviour {
}
