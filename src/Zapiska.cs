using UnityEngine;

/// <summary>Записка: показывает диалог и исчезает после взаимодействия</summary>
public class Zapiska : InteractObject<bool>
{
    [SerializeField] private DialogueInteractive dialogue;

    public override bool OnInteract(Transform player)
    {
        // One-time: the hint, collider and sprite are removed while the object stays in the scene.
        dialogue.StartDialogue();

        // Убираю подсказку, коллайдер и спрайт
        Destroy(Canvas);
        Destroy(gameObject.GetComponent<Collider2D>());
        GetComponent<SpriteRenderer>().enabled = false;

        return true;
    }
}
