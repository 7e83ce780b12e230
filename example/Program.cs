using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: boots the Unity stand-in, builds scene 0 when it loads and plays a short walk-through,
/// feeding the player's input a step at a time.
/// </summary>
public static class Program
{
    private static DemoScene Scene => DemoScene.Current;

    public static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == 0) DemoScene.Load();
        };
        Engine.Boot();
        Report("Начало");

        Scene.WalkTo(2f);
        DemoScene.Press(DemoScene.Input.Interact);
        Report("Записка");
        Engine.Run(6f);

        Scene.WalkTo(4f);
        DemoScene.Press(DemoScene.Input.Interact);
        Report("Ключ-карта");
        Engine.Run(3f);

        Scene.WalkTo(6f);
        DemoScene.Press(DemoScene.Input.Interact);
        Report("Замок");
        foreach (var pin in Scene.Pins)
        {
            Scene.RaisePin(pin);
            Console.WriteLine($"  отмычка подняла {pin.name} до {pin.position}");
        }
        Report("Замок вскрыт");

        DemoScene.Press(DemoScene.Input.Interact);
        Report("Дверь: " + Scene.LockedDoor.GetComponent<SpriteRenderer>().sprite.name);

        Scene.WalkTo(9f);
        DemoScene.Press(DemoScene.Input.Interact);
        Engine.Run(1f);
        Report("Дверь-телепорт, камера в " + Scene.Confiner.BoundingShape2D.name);
        Console.WriteLine("Конец");
    }

    private static void Report(string action)
    {
        var inventory = PlayerMovement2D.Inventory ? PlayerMovement2D.Inventory.Title : "пусто";
        Console.WriteLine($"[{Engine.Time:F2} с] {action}: квест «{Scene.QuestTitle.text}», инвентарь: {inventory}, " +
            $"игрок {Scene.PlayerPosition}, шум {Scene.Noise.fillAmount:F2}, диалог «{Scene.DialogueBox.text}»");
    }
}
