/*
 * Keeps an inspector-set array of scene objects for other code to look up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BindScene : MonoBehaviour {
    [Header("场景震动交互物件列表")]
    public GameObject[] SceneObjects;
}
