using Unity.Cinemachine;
using UnityEngine;

/// <summary>Лестница меняет границы для конфайнера при смене уровня</summary>
public class Ladder : InteractObject<bool>
{
    [SerializeField] private Transform LadderPosUp;
    [SerializeField] private Transform LadderPosDown;

    [SerializeField] private Collider2D Col_1;
    [SerializeField] private Collider2D Col_2;
    PlayerMovement2D pl;
    
    [SerializeField] private CinemachineConfiner2D cm;
    public override bool OnInteract(Transform player)
    {
        // Получаю компонент игрока при первом взаимодействии
        if (!pl)
        {
            pl = player.GetComponent<PlayerMovement2D>();
        }
        
        // Если движение вверх и в конфайнере есть нужный коллайдер, то двигает его и игрока
        if (LadderPosUp && pl.LadderMove.ReadValue<float>() == 1)
        {
            if (Col_1)
            {
                // Swapping the confiner shape keeps the camera inside the new floor's bounds.
                cm.BoundingShape2D = Col_1;
            }

            player.position = LadderPosUp.position;
        }
        // Если внизу, то наоборот
        else if (LadderPosDown && pl.LadderMove.ReadValue<float> () == -1)
        {
            if (Col_2)
            {
                cm.BoundingShape2D = Col_2;
            }

            // The player is teleported and the move is not animated.
            player.position = LadderPosDown.position;
        }
        return true;
    }
}
