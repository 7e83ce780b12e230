using UnityEngine;

/// <summary>Вентиляция: после взаимодействия показывает диалог и включает другой коллайдер</summary>
public class Ventelatia : InteractObject<bool>
{
    [SerializeField] private Collider2D col;
    [SerializeField] private DialogueInteractive dialogue;

    /// <summary>
    /// Destroys its own collider and hint, then enables the given collider, turning the vent into a
    /// one-way passage.
    /// </summary>
    public override bool OnInteract(Transform player)
    {
        Destroy(Canvas);
        dialogue.StartDialogue();

        // Убираю свой коллайдер и включаю заданный
        Destroy(GetComponent<Collider2D>());
        col.enabled = true;
        enabled = false;

        return true;
    }
}
