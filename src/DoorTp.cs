using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

/// <summary>Двери, которые просто выводит другую сцену</summary>
/// <param name="sceneIndex">Выводимая сцена в порядке Build Settings</param>
public class DoorTp : InteractObject<bool>
{
    [FormerlySerializedAs("a")] [SerializeField] private int sceneIndex;
    public override bool OnInteract(Transform player)
    {
        // The index follows the Build Settings order, so reordering scenes changes where this door
        // leads.
        SceneManager.LoadScene(sceneIndex);
        return true;
    }
}
