using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Загружает сцену по индексу, вызывается из кнопок меню</summary>
public class LoadSceneTitle : MonoBehaviour
{
    public void LoadScene(int sceneIndex)
    {
        // Called from UI buttons with a Build Settings index.
        SceneManager.LoadScene(sceneIndex);
    }
}
