using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading scene. Loads GameManager.Instance.NextSceneToLoad.
/// </summary>
public class GDK_LoadingScreen : MonoBehaviour {
    /// <summary>
    /// Start method.
    /// </summary>
    private void Start() {
        SceneManager.LoadScene(GameManager.Instance.NextSceneToLoad.ToString());
    }
}
