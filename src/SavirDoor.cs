using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Дверь, которая при открытии загружает сцену через затемнение, иначе показывает диалог</summary>
public class SavirDoor : InteractObject<bool>
{
    [SerializeField] private DialogueInteractive dialogue;
    [SerializeField] private int LoadScene;
    [SerializeField] private bool IsOpen;

    public override bool OnInteract(Transform player)
    {
        // IsOpen is set by the scene.
        if (IsOpen)
        {
            StartCoroutine(Anim());
        }
        else
        {
            dialogue.StartDialogue();
        }
        return true;
    }

    /// <summary>Запускает затемнение и загружает сцену</summary>
    private IEnumerator Anim()
    {
        GameObject.Find("Transition").GetComponent<Animator>().Play("fadeIn");
        // Waits one second so the fade-in can play before the scene loads.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(LoadScene);
    }
}
