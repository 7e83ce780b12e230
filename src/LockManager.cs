using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Система локов, представляющие собой восемь пинов, каждые из которых имеет свое состояние</summary>
public class LockManager : MonoBehaviour
{
    [SerializeField] private List<Pin> Pins;
    [SerializeField] private DoorManager Door;
    
    [SerializeField] private float MaxLocalY = 0.4f;
    
    public static event Action<LockManager> OnOpen;
    private void FixedUpdate()
    {
        // Пины упавшие и/или уже все зафиксированы
        foreach (var pin in Pins)
        {
            if (!pin.IsSnapped)
            {
                // Делаю логику, где они могут упасть только последовательно, но не сами значения пинов
                if (pin.Obj.localPosition.y < MaxLocalY)
                {
                    break;
                }
                pin.IsSnapped = true;
                // Making the body static freezes the pin so it cannot fall again.
                pin.Obj.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }

            // Логика открытия
            if (Pins[^1].Obj == pin.Obj)
            {
                // Вызываю событие о взломе, в тч в квестменеджер
                Debug.Log("Все правильно!");
                Door.OpenDoor();
                OnOpen?.Invoke(this);
                
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
                enabled = false;
            }
        }
    }
}

/// <summary>Пины</summary>
[Serializable]
public class Pin
{
    public Transform Obj;
    public bool IsSnapped;
}
