using System;
using System.Collections.Generic;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Scene 0 built from code, with the fields its scene file would hold, and the player's hands: walking,
/// pressing and dragging the lock pick. The tests build on it too.
/// </summary>
public class DemoScene
{
    public const int InteractLayer = 6;
    private static readonly List<GameObject> made = new List<GameObject>();

    public static DemoScene Current { get; private set; }

    public TMP_Text QuestTitle, DialogueBox;
    public CinemachineConfiner2D Confiner;
    public BoxCollider2D Room1, Room2;
    public Image Noise;
    public PlayerMovement2D Player;
    public Zapiska Note;
    public Items Keycard;
    public ItemObject KeycardObject;
    public DoorManager LockedDoor;
    public LockManager Lock;
    public List<Transform> Pins = new List<Transform>();
    public Door Door;

    public static InputSystem_Actions.PlayerActions Input => InputManager.Instance.Actions.Player;
    public Vector3 PlayerPosition => Player.transform.position;

    /// <summary>Builds scene 0, lets <paramref name="extra"/> add to it, then wakes every object.</summary>
    public static void Load(Action<DemoScene> extra = null)
    {
        Current = new DemoScene();
        extra?.Invoke(Current);
        foreach (var go in made) go.SetActive(true);
        made.Clear();
    }

    private DemoScene()
    {
        var cam = Make("Main Camera", 3f, 0f, typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(3f, 0f, -10f);
        Room1 = Make("Room1", 5f, 0f, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        Room1.size = new Vector2(16f, 8f);
        Room2 = Make("Room2", 20f, 0f, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        Room2.size = new Vector2(10f, 8f);
        var sineCam = Make("SineCam", 3f, 0f, typeof(CinemachineConfiner2D));
        sineCam.tag = "SineCam";
        Confiner = sineCam.GetComponent<CinemachineConfiner2D>();
        Confiner.BoundingShape2D = Room1;
        Make("Transition", 0f, 0f, typeof(Animator));
        QuestTitle = Make("QuestTitle", 0f, 4f, typeof(TMP_Text)).GetComponent<TMP_Text>();
        DialogueBox = Make("DialogueBox", 0f, -4f, typeof(TMP_Text)).GetComponent<TMP_Text>();
        Noise = Make("NoiseLevel", 0f, 4f, typeof(Image)).GetComponent<Image>();

        Player = Make("Player", 0f, 0f, typeof(SpriteRenderer), typeof(Animator), typeof(PlayerMovement2D)).GetComponent<PlayerMovement2D>();
        Engine.Set(Player, "Size", new Vector3(1f, 1f, 0f));
        Engine.Set(Player, "InteractMask", (LayerMask)(1 << InteractLayer));
        Engine.Set(Player, "NoiseLevel", Noise);
        Engine.Set(Player, "NoiseReductionTime", 0.1f);

        Note = Prop<Zapiska>("Note", 2f, 0f);
        Engine.Set(Note, "dialogue", Dialogue(Note.gameObject, "Код от замка где-то рядом.", "Ключ-карта у охраны."));

        Keycard = ScriptableObject.CreateInstance<Items>();
        Keycard.name = "Keycard";
        Keycard.Title = "Ключ-карта";
        var keycardDialogue = Dialogue(Make("KeycardDialogue", 4f, 0f), "Ключ-карта охраны.");
        KeycardObject = Prop<ItemObject>("Keycard", 4f, 0f);
        KeycardObject.item = Keycard;
        Engine.Set(KeycardObject, "dialogue", keycardDialogue);
        var drop = Hidden("KeycardDrop", 0f, 0f, typeof(ItemObject), typeof(BoxCollider2D));
        drop.layer = InteractLayer;
        drop.GetComponent<ItemObject>().item = Keycard;
        Engine.Set(drop.GetComponent<ItemObject>(), "dialogue", keycardDialogue);
        Keycard.Prefab = drop;

        LockedDoor = Prop<DoorManager>("LockedDoor", 6f, 0f, typeof(ShadowCaster2D));
        Lock = Hidden("Lock", 0f, 0f, typeof(Rigidbody2D), typeof(LockManager), typeof(MasterKey)).GetComponent<LockManager>();
        Engine.Set(Lock.GetComponent<MasterKey>(), "Sensitivity", 5f);
        var pins = new List<Pin>();
        foreach (float x in new[] { 2f, 3.5f, 5f })
        {
            var pin = Make("Pin" + (pins.Count + 1), x, 0f, typeof(Rigidbody2D)).transform;
            Pins.Add(pin);
            pins.Add(new Pin { Obj = pin });
        }
        Engine.Set(Lock, "Pins", pins);
        Engine.Set(Lock, "Door", LockedDoor);
        Engine.Set(LockedDoor, "Lock", Lock.gameObject);
        Engine.Set(LockedDoor, "Sprites", new List<Sprite> { new Sprite { name = "closed" }, new Sprite { name = "open" } });

        Door = Prop<Door>("Door", 9f, 0f);
        Door.spawnP = Make("Spawn", 20f, 0f).transform;
        Door.required = Keycard;
        Engine.Set(Door, "camSize", Room2);
        Dialogue(Door.gameObject, "Нужна ключ-карта.");

        var quests = Make("QuestManager", 0f, 0f, typeof(QuestManager)).GetComponent<QuestManager>();
        Engine.Set(quests, "QuestTitle", QuestTitle);
        Engine.Set(quests, "Quests", new List<Quest>
        {
            new Quest { Title = "Прочитать записку", Object = Note },
            new Quest { Title = "Найти ключ-карту", Item = Keycard },
            new Quest { Title = "Вскрыть замок", lm = Lock },
            new Quest { Title = "Пройти через дверь", Object = Door },
            new Quest { Title = "Осмотреться" },
        });
    }

    /// <summary>An object of the scene, woken with the rest once the scene is built.</summary>
    public static GameObject Make(string name, float x, float y, params Type[] components)
    {
        var go = Hidden(name, x, y, components);
        made.Add(go);
        return go;
    }

    /// <summary>An object that stays inactive until a script shows it.</summary>
    public static GameObject Hidden(string name, float x, float y, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = new Vector3(x, y, 0f);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>An interactive object on the Interact layer with a sprite, a box and a hidden hint named name + "Hint".</summary>
    public static T Prop<T>(string name, float x, float y, params Type[] more) where T : Component
    {
        var go = Make(name, x, y, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(T));
        go.layer = InteractLayer;
        foreach (var type in more) go.AddComponent(type);
        Engine.Set(go.GetComponent<T>(), "Canvas", Hidden(name + "Hint", x, y + 1f));
        return go.GetComponent<T>();
    }

    public DialogueInteractive Dialogue(GameObject host, params string[] lines)
    {
        var dialogue = host.AddComponent<DialogueInteractive>();
        Engine.Set(dialogue, "Lines", new List<string>(lines));
        return Engine.Set(dialogue, "DialogueText", DialogueBox);
    }

    /// <summary>Walks the player until it stands at x, then stops.</summary>
    public void WalkTo(float x)
    {
        for (int i = 0; i < 1000 && Math.Abs(x - PlayerPosition.x) > 0.05f; i++)
        {
            Input.Move.Feed(new Vector2(Math.Sign(x - PlayerPosition.x), 0f));
            Engine.Step();
        }
        Input.Move.Feed(new Vector2(0f, 0f));
        Engine.Step();
    }

    /// <summary>Presses and releases an action, then lets one step pass.</summary>
    public static void Press(InputAction action, float value = 1f)
    {
        action.Feed(value);
        action.Feed(0f);
        Engine.Step();
    }

    /// <summary>Drags the pick under the pin with the mouse; the pick pushes the pin up, as physics would.</summary>
    public void RaisePin(Transform pin)
    {
        var key = Lock.transform;
        for (int i = 0; i < 500 && Math.Abs(pin.position.x - key.position.x) > 0.05f; i++)
        {
            Input.Mouse.Feed(new Vector2(Screen.width / 2f + (pin.position.x - key.position.x) * 100f, Screen.height / 2f));
            Engine.Step();
        }
        pin.position = new Vector3(pin.position.x, 0.4f, 0f);
        Engine.Step();
    }
}
