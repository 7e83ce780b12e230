using UnityEngine;

/// <summary>Пакет: показывает диалог и исчезает после взаимодействия</summary>
public class Paket : InteractObject<bool>
{
    [SerializeField] private DialogueInteractive dialogue;

    public override bool OnInteract(Transform player)
    {
        // One-time: the hint, collider and sprite are removed, so the object can no longer be
        // found by the overlap check.
        dialogue.StartDialogue();

        // Убираю подсказку, коллайдер и спрайт
        Destroy(Canvas);
        Destroy(gameObject.GetComponent<Collider2D>());
        GetComponent<SpriteRenderer>().enabled = false;

        return true;
    }
}
