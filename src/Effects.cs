/*
 * Holds a smoke puff prefab reference assigned in the editor.
 */
using UnityEngine;

public class Effects : MonoBehaviour {
public GameObject smokePuff;
}
