using UnityEngine;
using Unity.Cinemachine;

/// <summary>Дверь которая может быть запертой и предоставляет доступ к локу</summary>
public class DoorManager : InteractObject<bool>
{
    /// <summary>
    /// Stays inactive until the door is interacted with while locked; OpenDoor destroys it, so it
    /// is only used before unlocking.
    /// </summary>
    [SerializeField] private GameObject Lock;
    [SerializeField] private System.Collections.Generic.List<Sprite> Sprites;
    [SerializeField] private DialogueInteractive dialogue;
    [SerializeField] private System.Collections.Generic.List<int> NumberQuest;
    [SerializeField] private bool enableDoorScr;
    /// <summary>Вызывается когда игроку нужен доступ к локу или двери с секретки</summary>
    public static event System.Action PlayerStay;
    /// <summary>Вызывается когда игрок открыл дверь и делает вывод об открытии</summary>
    public static event System.Action PlayerMove;
    
    bool IsOpen;
    bool IsLocked = true;

    Collider2D col;
    SpriteRenderer sr;
    UnityEngine.Rendering.Universal.ShadowCaster2D Shadow;
    
    void Awake()
    {
        // Если дверь запирается и задан объект, то лок скрывается, в ином случае дверь не заперта
        if (Lock != null)
        {
            Lock.SetActive(false);
        }
        else
        {
            IsLocked = false;
        }
        
        // Получаю компоненты дверей и их начальное состояние
        col = GetComponent<Collider2D>();
        sr = GetComponent<SpriteRenderer>();
        Shadow = GetComponent<UnityEngine.Rendering.Universal.ShadowCaster2D>();
        // Index 0 is the closed sprite and index 1 the open one; the list needs at least two
        // entries.
        sr.sprite = Sprites[0];
        
        // Требуется чтобы игрок не мог физически пройти сквозь дверь
        col.isTrigger = enableDoorScr;
        Shadow.enabled = true;
    }
    
    /// <summary>Взаимодействие с дверью</summary>
    /// <returns></returns>
    public override bool OnInteract(Transform player)
    {
        // Если задан диалог и текущий квест есть в списке, то вместо открытия показывается диалог
        if (dialogue && NumberQuest.Contains(QuestManager.QuestN))
        {
            dialogue.StartDialogue();
            return  true;
        }

        // Если заперта, то выдать событие PlayerStay и открыть Canvas где локмайнер
        if (IsLocked)
        {
            // Players subscribe to freeze movement until PlayerMove fires from OpenDoor.
            PlayerStay?.Invoke();

            if (Camera.main != null)
            {
                Vector3 camPos = Camera.main.transform.position;
                // Z is forced to 0 so the lock UI sits on the game plane under the camera instead
                // of at the camera's depth.
                Lock.transform.position = new Vector3(camPos.x, camPos.y, 0f);
            }

            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Lock.SetActive(true);
        }
        else
        {
            // В ином случае определяет открыта дверь или нет, в соответствии меняет спрайт и состояние box collider и тени
            IsOpen = !IsOpen;
            // Collider and shadow flip together with IsOpen, so all three must start in step:
            // closed, solid and shadowed.
            col.isTrigger = !col.isTrigger;
            Shadow.enabled = !Shadow.enabled;
            
            sr.sprite = IsOpen ? Sprites[1] : Sprites[0];
        }
        return false;
    }
    
    /// <summary>Взламывает двери, запущается с локменеджера если код правильный</summary>
    public void OpenDoor()
    {
        IsLocked = false;
        
        // Unstuns the player; it must come before Destroy so listeners run while the lock still
        // exists this frame.
        PlayerMove?.Invoke();
        
        Destroy(Lock);
    }
}
