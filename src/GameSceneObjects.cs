using UnityEngine;

/// <summary>
/// Contains references to sceneobjects such as the GameManager.
/// This monobehaviour must be manually attached to sceneobjects only.
/// </summary>
public class GameSceneObjects : MonoBehaviour {
    private static GameSceneObjects _instance;

    public GameManager _GameManager;

    void Start() {
        _instance = this;
    }

    /// <summary>
    /// Reads the instance set in Start; calling it earlier throws NullReferenceException.
    /// </summary>
    public static GameManager GameManager {
        get { return _instance._GameManager; }
    }
}
