using UnityEngine;

/// <summary>Телефон: показывает диалог и проигрывает звук, если он есть</summary>
public class Phone : InteractObject<bool>
{
    [SerializeField] private DialogueInteractive dialogue;

    public override bool OnInteract(Transform player)
    {
        dialogue.StartDialogue();

        // The sound is optional.
        if (TryGetComponent(out AudioSource audioSource))
        {
            audioSource.Play();
        }

        // Взаимодействие одноразовое
        Destroy(Canvas);
        // Only this component is removed, so the object stays visible but can no longer be
        // interacted with.
        Destroy(this);

        return true;
    }
}
