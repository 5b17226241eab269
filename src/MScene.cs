using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes. The object also holds the scene window's AnimController, which the scenes wait on.
/// </summary>
public class MScene : SingletonMonoBehaviour<MScene> {

    public int NowScene;

    protected override void Awake () {
        base.Awake ();
        if (bDestroyed) return;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnSceneLoaded (Scene i_loadedScene, LoadSceneMode i_mode) {
        NowScene = i_loadedScene.buildIndex;
    }

    public void LoadScene (int scene) {
        SceneManager.LoadScene (scene);
    }

    public void SceneWindowOpen () {
        GetComponent<AnimController> ().SetInt (1);
    }
}
