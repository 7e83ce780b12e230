using UnityEngine;

/// <summary>Отвечает за взаимодействие с журналом, файлом, инструментом, папкой и прочими объектами, которые входят в диалоги</summary>
public class ItemObject : InteractObject<Items>
{
    public Items item;
    
    // Диалоги
    [SerializeField] private DialogueInteractive dialogue;
    // Диалоги при неверном квесте
    [SerializeField] private DialogueInteractive D_2;
    
    // Номер квеста
    [SerializeField] private int QuestN;

    public override Items OnInteract(Transform player)
    {
        // Если квест равен заданному или D_2 не задан, то выдает предмет и вызывает диалоги, в ином случае вызывает D_2
        if (QuestN == QuestManager.QuestN || !D_2)
        {
            Debug.Log(player.name + " попробовал поднять " + transform.name);
            dialogue.StartDialogue();
            return item;
        }

        D_2.StartDialogue();
        // Null tells the player nothing was picked up, so the inventory stays unchanged.
        return null;
    }
}
