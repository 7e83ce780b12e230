/*
 * Checks the branches the gameplay scripts take on the same booted scene: quest gating, pin order
 * in the lock, the master key's mouse mapping, door and dialogue exclusion, settings defaults,
 * timer stop and the single input manager. Most tests pair a case the scripts refuse or limit with
 * the path that is allowed beside it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using Xunit;
using static DemoScene;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void Quests_OnlyTheCurrentQuestsOwnTargetAdvancesIt_TheLastStays()
    {
        var s = World.Boot();
        var old = new List<int>();
        QuestManager.NewQuest += old.Add;
        // Taking the keycard and using the door at quest 0 belong to later quests, so QuestN stays
        // 0.
        QuestManager.TakeItem(s.Keycard);
        QuestManager.PlayerInteract(s.Door);
        Assert.Equal(0, QuestManager.QuestN);
        s.WalkTo(2f);
        Press(Input.Interact);
        // Once the note has moved the game to quest 1, using it again or taking an unrelated item
        // advances nothing.
        QuestManager.PlayerInteract(s.Note);
        QuestManager.TakeItem(ScriptableObject.CreateInstance<Items>());
        Assert.Equal(1, QuestManager.QuestN);
        s.WalkTo(4f);
        Press(Input.Interact);
        Assert.Equal(2, QuestManager.QuestN);
        s.WalkTo(6f);
        Press(Input.Interact);
        foreach (var pin in s.Pins) s.RaisePin(pin);
        Assert.Equal(3, QuestManager.QuestN);
        // Five more advances from quest 3 stop at the last title. NewQuest is expected to carry
        // the quest being left: 0, 1 and 2 from the three real advances, 3 from the first extra
        // call and nothing from the other four.
        for (int i = 0; i < 5; i++) QuestManager.NextQuest();
        Assert.Equal("Осмотреться", s.QuestTitle.text);
        Assert.Equal(new[] { 0, 1, 2, 3 }, old);
    }

    [Fact]
    public void Lock_APinBelowTheLineHoldsBackTheOnesAfterIt_TheLastOneOpens()
    {
        var s = World.Boot();
        s.WalkTo(6f);
        Press(Input.Interact);
        RigidbodyType2D Body(int i) => s.Pins[i].GetComponent<Rigidbody2D>().bodyType;
        // Pin 2 goes up before pin 1. Pin 0 snaps to static, but pin 2 stays dynamic while an
        // earlier pin is still below the line, so the lock stays and the player stays stunned.
        s.RaisePin(s.Pins[2]);
        s.RaisePin(s.Pins[0]);
        Assert.Equal(RigidbodyType2D.Static, Body(0));
        Assert.Equal(RigidbodyType2D.Dynamic, Body(2));
        Assert.True(s.Lock);
        Assert.True(PlayerMovement2D.isStunned);
        // Raising pin 1 lets the held pin 2 snap too, and as the last pin it opens the lock.
        s.RaisePin(s.Pins[1]);
        Assert.Equal(RigidbodyType2D.Static, Body(2));
        Assert.False(s.Lock);
    }

    [Fact]
    public void MasterKey_FollowsTheMouseTiltClampedAndXKeptInRange()
    {
        var s = World.Boot();
        s.WalkTo(6f);
        Press(Input.Interact);
        // On a 1920 by 1080 screen, cx = 960, cy = 540 and unit = 108. The mouse then sits at
        // (1068, 972), one unit right of the centre and four units up.
        float cx = Screen.width / 2f, cy = Screen.height / 2f, unit = Screen.height / 10f;
        Input.Mouse.Feed(new Vector2(cx + unit, cy + 4f * unit));
        Engine.Step();
        // That offset should tilt the key by -10 degrees and push it right at 5 units per second.
        Assert.Equal(Quaternion.Euler(0f, 0f, -10f), s.Lock.transform.localRotation);
        Assert.Equal(5f, s.Lock.GetComponent<Rigidbody2D>().linearVelocityX, 3);
        Engine.Run(2f);
        Input.Mouse.Feed(new Vector2(cx, cy));
        Engine.Step();
        // After 2 s of pushing and a return to the centre, x has stopped at 7.45, the top of its
        // range.
        Assert.Equal(7.45f, s.Lock.transform.position.x);
    }

    [Fact]
    public void Door_WithoutTheRequiredItemOnlyTalks_AndOneTeleportBlocksEveryDoor()
    {
        Door other = null;
        var s = World.Boot(d =>
        {
            other = Prop<Door>("OtherDoor", -3f, 0f);
            other.spawnP = Make("OtherSpawn", -10f, 0f).transform;
            Engine.Set(other, "camSize", d.Room1);
        });
        s.WalkTo(9f);
        // Without the keycard, the door at x = 9 speaks its line and starts no teleport.
        Press(Input.Interact);
        Assert.Equal("Нужна ключ-карта.", s.DialogueBox.text);
        Assert.False(Door.isTping);
        Engine.Run(3f);
        s.WalkTo(4f);
        Press(Input.Interact);
        s.WalkTo(9f);
        Press(Input.Interact);
        // A second door used mid-teleport must be ignored: 1.2 s later the player is at the first
        // door's spawn point, not at x = -10.
        other.OnInteract(s.Player.transform);
        Engine.Run(1.2f);
        Assert.Equal(s.Door.spawnP.position, s.PlayerPosition);
    }

    [Fact]
    public void LockableDoor_ItsQuestsDialogueComesFirst_AnUnlockedDoorTogglesBack()
    {
        DoorManager plain = null;
        var s = World.Boot(d =>
        {
            // The locked door gets a dialogue tied to quest 0, which is current at boot.
            Engine.Set(d.LockedDoor, "dialogue", d.Dialogue(Make("DoorTalk", 6f, 0f), "Сначала записка."));
            Engine.Set(d.LockedDoor, "NumberQuest", new List<int> { 0 });
            plain = Prop<DoorManager>("PlainDoor", -3f, 0f, typeof(ShadowCaster2D));
            Engine.Set(plain, "Sprites", new List<Sprite> { new Sprite { name = "closed" }, new Sprite { name = "open" } });
        });
        s.WalkTo(6f);
        Press(Input.Interact);
        // That dialogue comes before the lock, so the lock stays inactive and the player free.
        Assert.Equal("Сначала записка.", s.DialogueBox.text);
        Assert.False(s.Lock.gameObject.activeSelf);
        Assert.False(PlayerMovement2D.isStunned);

        s.WalkTo(-3f);
        var sprite = plain.GetComponent<SpriteRenderer>();
        var box = plain.GetComponent<Collider2D>();
        var shadow = plain.GetComponent<ShadowCaster2D>();
        // A door without a lock toggles on each use. Opening swaps in the open sprite, makes the
        // collider a trigger and turns the shadow off, and the second use restores all three.
        Press(Input.Interact);
        Assert.Equal(("open", true, false), (sprite.sprite.name, box.isTrigger, shadow.enabled));
        Press(Input.Interact);
        Assert.Equal(("closed", false, true), (sprite.sprite.name, box.isTrigger, shadow.enabled));
    }

    [Fact]
    public void Item_OffItsQuestWithD2IsNotTaken_WithoutD2ItIsTakenOnAnyQuest()
    {
        ItemObject gated = null;
        var s = World.Boot(d =>
        {
            // The keycard is moved to quest 3 with no D_2, and the gated item is set to quest 2
            // with a D_2. Both are off-quest at boot.
            Engine.Set(d.KeycardObject, "QuestN", 3);
            gated = Prop<ItemObject>("Gated", -3f, 0f);
            gated.item = ScriptableObject.CreateInstance<Items>();
            Engine.Set(gated, "QuestN", 2);
            Engine.Set(gated, "D_2", d.Dialogue(gated.gameObject, "Пока не нужно."));
        });
        s.WalkTo(-3f);
        Press(Input.Interact);
        // The gated item only speaks D_2, is not taken and stays in the scene. The keycard is
        // taken despite its quest mismatch.
        Assert.Equal("Пока не нужно.", s.DialogueBox.text);
        Assert.Null(PlayerMovement2D.Inventory);
        Assert.True(gated);
        s.WalkTo(4f);
        Press(Input.Interact);
        Assert.Same(s.Keycard, PlayerMovement2D.Inventory);
    }

    [Fact]
    public void Dialogue_NoneStartsWhileAnotherRuns()
    {
        var s = World.Boot();
        s.WalkTo(2f);
        Press(Input.Interact);
        // The door at x = 9 would answer with its keycard line, but the first line of the note's
        // running dialogue stays.
        s.WalkTo(9f);
        Press(Input.Interact);
        Assert.Equal("Код от замка где-то рядом.", s.DialogueBox.text);
    }

    [Fact]
    public void Settings_DefaultsWhenNothingIsSaved()
    {
        World.Boot();
        // DeleteAll empties the stored keys, so every setting falls back to its default.
        PlayerPrefs.DeleteAll();
        QualitySettings.SetQualityLevel(3);
        Resolution Size(int w, int h) => new Resolution { width = w, height = h };
        Screen.currentResolution = Size(1920, 1080);
        Screen.resolutions = new[] { Size(1280, 720), Size(1920, 1080), Size(2560, 1440) };
        var settings = new GameSettings();
        settings.LoadFromPlayerPrefs();
        // Volumes default to 1, quality to the current level 3, and resolution to the index of the
        // current size, which is 1 for 1920 by 1080. The mode defaults to FullScreenWindow.
        Assert.Equal((1f, 1f, 1f, 3, 1, FullScreenMode.FullScreenWindow),
            (settings.masterVolume, settings.musicVolume, settings.sfxVolume, settings.qualityLevel, settings.resolutionIndex, settings.fullScreenMode));
        // When no entry matches the current size, the expected index is 2, the last of the three.
        // An empty list gives 0.
        Screen.resolutions = new[] { Size(1280, 720), Size(2560, 1440), Size(3840, 2160) };
        settings.LoadFromPlayerPrefs();
        Assert.Equal(2, settings.resolutionIndex);
        Screen.resolutions = new Resolution[0];
        settings.LoadFromPlayerPrefs();
        Assert.Equal(0, settings.resolutionIndex);
    }

    [Fact]
    public void Timer_OnItsStopQuestTheTextHidesAndTheCountStops()
    {
        TimerBlowUp timer = null;
        // A 3 s timer that stops on quest 1, which reading the note reaches.
        var s = World.Boot(d => timer = World.AddTimer(3, 1));
        var first = timer;
        first.StartTimer();
        s.WalkTo(2f);
        Press(Input.Interact);
        Engine.Run(1f);
        // Within 1 s of the quest change the timer text is gone. At 6 s in all, past the 3 s
        // count, the timer still exists.
        Assert.Null(GameObject.Find("TimerText"));
        Engine.Run(5f);
        Assert.True(first);
    }

    [Fact]
    public void InputManager_ASecondOneDestroysItselfAndTheFirstStays()
    {
        // Scene 0 is built with its own InputManager, beside the one Boot made first.
        World.Boot(d => Make("SceneInput", 0f, 0f, typeof(InputManager)));
        var first = InputManager.Instance;
        for (int load = 0; load < 2; load++)
        {
            // World's handler rebuilds scene 0 with the same callback on each load, so a fresh
            // copy appears every time. After a step that copy is gone, while the first instance
            // stays with its actions enabled.
            Engine.Step();
            Assert.Null(GameObject.Find("SceneInput"));
            Assert.Same(first, InputManager.Instance);
            Assert.True(first.Actions.Player.Move.enabled);
            SceneManager.LoadScene(0);
            Engine.Step();
        }
    }
}
