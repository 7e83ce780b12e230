using UnityEngine;
using UnityEngine.Serialization;

/// <summary>Будет использоваться на декоративных антуражах комнат</summary>
public class DoorPlug : InteractObject<bool>
{
    [SerializeField] private DialogueInteractive dialogue;
    [SerializeField] private DialogueInteractive D_2;
    [FormerlySerializedAs("a")] [SerializeField] private int questNumber;
    /// <summary>Показывает диалог в зависимости от текущего квеста</summary>
    public override bool OnInteract(Transform player)
    {
        // Показывает диалоги с определенных квестов
        if (QuestManager.QuestN != questNumber && D_2)
        {
            D_2.StartDialogue();
        }
        else
        {
            dialogue.StartDialogue();
        }
        return true;
    }
}
