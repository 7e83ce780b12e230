using UnityEngine.InputSystem;

/// <summary>Действия ввода проекта; в Unity этот класс генерируется из ассета ввода</summary>
public class InputSystem_Actions
{
    /// <summary>Карта действий игрока</summary>
    public PlayerActions Player { get; } = new PlayerActions();

    public void Enable()
    {
        Player.Move.Enable();
        Player.Interact.Enable();
        Player.LadderMove.Enable();
        Player.Mouse.Enable();
    }

    public void Disable()
    {
        Player.Move.Disable();
        Player.Interact.Disable();
        Player.LadderMove.Disable();
        Player.Mouse.Disable();
    }

    /// <summary>Действия карты Player</summary>
    public class PlayerActions
    {
        // Движение, Vector2
        public InputAction Move { get; } = new InputAction();
        // Взаимодействие, кнопка
        public InputAction Interact { get; } = new InputAction();
        // Лестница, ось: +1 вверх, -1 вниз
        public InputAction LadderMove { get; } = new InputAction();
        // Позиция указателя на экране, Vector2
        public InputAction Mouse { get; } = new InputAction();
    }
}
