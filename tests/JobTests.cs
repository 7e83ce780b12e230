/*
 * Drives each gameplay script through a scene built by World.Boot, which restarts the engine and
 * rebuilds scene 0 with whatever a test's callback adds to it. A test moves the player with
 * WalkTo, uses objects with Press and advances time with Engine.Step or Engine.Run. It then reads
 * back positions, texts, components and static flags. Many checks lean on Unity's object
 * truthiness, where Assert.False on a destroyed object means it is gone. The scripts keep static
 * state, so the suite runs one test at a time.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using Xunit;
using static DemoScene;

/// <summary>One test per job, through the scripts as the example joins them.</summary>
public class JobTests
{
    [Fact]
    public void InputBoot_MadeBeforeTheSceneKeptAcrossLoadsDisabledWhenGone()
    {
        // The input manager exists before the scene, so its actions are already enabled right
        // after Boot.
        World.Boot();
        var manager = InputManager.Instance;
        var actions = manager.Actions;
        Assert.True(actions.Player.Move.enabled);
        // A reload of scene 0 takes effect at the end of the next step, and the same instance must
        // survive it and still be alive.
        SceneManager.LoadScene(0);
        Engine.Step();
        Assert.Same(manager, InputManager.Instance);
        Assert.True(manager);
        // Destroy is deferred to the step, as in Unity. Only after it are the actions disabled and
        // Instance cleared.
        UnityEngine.Object.Destroy(manager.gameObject);
        Engine.Step();
        Assert.False(actions.Player.Move.enabled);
        Assert.Null(InputManager.Instance);
    }

    [Fact]
    public void Walk_MovesFlipsAndRuns_AStunnedPlayerStandsStill()
    {
        var s = World.Boot();
        var anim = s.Player.GetComponent<Animator>();
        // Feeding -1 on x and running 0.04 s should give a leftward velocity of 5 units per
        // second, a flipped sprite and the Run flag.
        Input.Move.Feed(new Vector2(-1f, 0f));
        Engine.Run(0.04f);
        Assert.Equal(-5f, s.Player.GetComponent<Rigidbody2D>().linearVelocityX);
        Assert.True(s.Player.GetComponent<SpriteRenderer>().flipX);
        Assert.True(anim.GetBool("Run"));

        Input.Move.Feed(new Vector2(1f, 0f));
        while (s.PlayerPosition.x < 5.5f) Engine.Step();
        Assert.NotNull(GameObject.Find("LockedDoorHint"));
        // Using the locked door stuns the player. Move is still fed to the right, yet 0.2 s later
        // the position is unchanged, Run is off and the door's hint is gone.
        Press(Input.Interact);
        float x = s.PlayerPosition.x;
        Engine.Run(0.2f);
        Assert.Equal(x, s.PlayerPosition.x);
        Assert.False(anim.GetBool("Run"));
        Assert.Null(GameObject.Find("LockedDoorHint"));
    }

    [Fact]
    public void FocusHint_ShowsTheObjectInReachAndHidesThePreviousOne()
    {
        var s = World.Boot();
        // The note sits at x = 2 and the keycard at x = 4, and hints are named after the object
        // plus "Hint". Moving from one to the other hides the first hint, and at x = -3 nothing is
        // in reach.
        s.WalkTo(2f);
        Assert.NotNull(GameObject.Find("NoteHint"));
        s.WalkTo(4f);
        Assert.Null(GameObject.Find("NoteHint"));
        Assert.NotNull(GameObject.Find("KeycardHint"));
        s.WalkTo(-3f);
        Assert.Null(GameObject.Find("KeycardHint"));
    }

    [Fact]
    public void Interact_RaisesOnInteractRunsTheObjectAndAddsNoise()
    {
        var s = World.Boot();
        InteractObject<bool> used = null;
        // Records which object the player used, through the static event.
        PlayerMovement2D.OnInteract += o => used = o;
        s.WalkTo(2f);
        Press(Input.Interact);
        Assert.Same(s.Note, used);
        // Using the note hides its sprite, and 0.1 s later the noise bar reads 0.19.
        Assert.False(s.Note.GetComponent<SpriteRenderer>().enabled);
        Engine.Run(0.1f);
        Assert.Equal(0.19f, s.Noise.fillAmount, 3);
    }

    [Fact]
    public void Items_TakenIntoTheInventory_AHeldOneDropsAtThePlayer()
    {
        // An extra item prop at x = -3 with its own line, used to check what happens when the
        // inventory already holds something.
        Items badge = ScriptableObject.CreateInstance<Items>();
        var s = World.Boot(d =>
        {
            var item = Prop<ItemObject>("Badge", -3f, 0f);
            item.item = badge;
            Engine.Set(item, "dialogue", d.Dialogue(item.gameObject, "Пропуск."));
        });
        Items taken = null;
        PlayerMovement2D.TakeItem += i => taken = i;
        // Taking the keycard puts it in the single inventory slot, raises TakeItem, destroys the
        // keycard prop and shows its line. Noise reads 0.09 after 0.1 s, less than the note's
        // 0.19.
        s.WalkTo(4f);
        Press(Input.Interact);
        Assert.Same(s.Keycard, PlayerMovement2D.Inventory);
        Assert.Same(s.Keycard, taken);
        Assert.False(s.KeycardObject);
        Assert.Equal("Ключ-карта охраны.", s.DialogueBox.text);
        Engine.Run(0.1f);
        Assert.Equal(0.09f, s.Noise.fillAmount, 3);

        // Taking the badge while holding the keycard replaces the inventory and removes the badge.
        // The keycard comes back as a KeycardDrop clone at the player's position.
        s.WalkTo(-3f);
        Press(Input.Interact);
        Assert.Same(badge, PlayerMovement2D.Inventory);
        Assert.Null(GameObject.Find("Badge"));
        Assert.Equal(s.PlayerPosition, GameObject.Find("KeycardDrop(Clone)").transform.position);
    }

    [Fact]
    public void Noise_DrainsOneATickDownToZero()
    {
        var s = World.Boot();
        // The player component is switched off and on first, and the drain figures below must
        // still hold after that.
        s.Player.enabled = false;
        s.Player.enabled = true;
        s.WalkTo(2f);
        Press(Input.Interact);
        // After 1 s the noise reads 0.1. After 3 s in all it is exactly 0, so it stops at zero.
        Engine.Run(1f);
        Assert.Equal(0.1f, s.Noise.fillAmount, 3);
        Engine.Run(2f);
        Assert.Equal(0f, s.Noise.fillAmount);
    }

    [Fact]
    public void Ladder_MovesThePlayerUpAndDownAndSwapsTheConfiner()
    {
        var s = World.Boot(d =>
        {
            // The collider is 1 by 12, tall enough to cover both stop points. Up is at y = 5 and
            // Down at y = 0. Col_1 is the room above and Col_2 the room below.
            var ladder = Prop<Ladder>("Ladder", -3f, 0f);
            ladder.GetComponent<BoxCollider2D>().size = new Vector2(1f, 12f);
            Engine.Set(ladder, "LadderPosUp", Make("Up", -3f, 5f).transform);
            Engine.Set(ladder, "LadderPosDown", Make("Down", -3f, 0f).transform);
            Engine.Set(ladder, "Col_1", d.Room2);
            Engine.Set(ladder, "Col_2", d.Room1);
            Engine.Set(ladder, "cm", d.Confiner);
        });
        s.WalkTo(-3f);
        // Pressing LadderMove up puts the player on Up and switches the camera confiner to Room2.
        // Pressing down reverses both.
        Press(Input.LadderMove, 1f);
        Assert.Equal(new Vector3(-3f, 5f, 0f), s.PlayerPosition);
        Assert.Same(s.Room2, s.Confiner.BoundingShape2D);
        Press(Input.LadderMove, -1f);
        Assert.Equal(new Vector3(-3f, 0f, 0f), s.PlayerPosition);
        Assert.Same(s.Room1, s.Confiner.BoundingShape2D);
    }

    [Fact]
    public void Door_TeleportsBehindTheFade()
    {
        var s = World.Boot();
        // With no required item and the door inactive, using it starts no teleport.
        s.Door.required = null;
        s.Door.active = false;
        s.WalkTo(9f);
        Press(Input.Interact);
        Assert.False(Door.isTping);
        // The door is set to need the keycard again, which is taken at x = 4 before the door at x
        // = 9 is used.
        s.Door.required = s.Keycard;
        s.Door.active = true;
        s.WalkTo(4f);
        Press(Input.Interact);
        s.WalkTo(9f);
        Press(Input.Interact);
        // The teleport runs in two halves. During fadeIn the player is stunned. After 0.5 s the
        // player is at spawnP, the confiner is Room2 and fadeOut plays while isTping stays true.
        // After another 0.5 s both flags clear and the player stays put.
        var transition = GameObject.Find("Transition").GetComponent<Animator>();
        Assert.True(transition.GetCurrentAnimatorStateInfo(0).IsName("fadeIn"));
        Assert.True(PlayerMovement2D.isStunned);
        Engine.Run(0.5f);
        Assert.Equal(s.Door.spawnP.position, s.PlayerPosition);
        Assert.Same(s.Room2, s.Confiner.BoundingShape2D);
        Assert.True(transition.GetCurrentAnimatorStateInfo(0).IsName("fadeOut"));
        Assert.True(Door.isTping);
        Engine.Run(0.5f);
        Assert.False(Door.isTping);
        Assert.False(PlayerMovement2D.isStunned);
        Assert.Equal(s.Door.spawnP.position, s.PlayerPosition);
    }

    [Fact]
    public void LockableDoor_LockedShowsTheLockAtTheCameraAndStunsThePlayer()
    {
        var s = World.Boot();
        s.WalkTo(6f);
        // Feed rather than Press: the action fires performed at once when fed a non-zero value
        // while enabled, so the state right after the callback is checked with no step in between.
        Input.Interact.Feed(1f);
        // A locked door stuns the player, frees and shows the cursor, and activates the lock at
        // (3, 0, 0), at the camera.
        Assert.True(PlayerMovement2D.isStunned);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(s.Lock.gameObject.activeSelf);
        Assert.Equal(new Vector3(3f, 0f, 0f), s.Lock.transform.position);
    }

    [Fact]
    public void LockPicking_TheLastSnappedPinOpensTheDoor()
    {
        var s = World.Boot();
        LockManager opened = null;
        // Captures which lock raised the static OnOpen event.
        LockManager.OnOpen += lm => opened = lm;
        s.WalkTo(6f);
        Press(Input.Interact);
        // Raising every pin in order opens the lock. OnOpen fires, the lock object is destroyed,
        // all pins are frozen as static, the stun ends and the cursor hides.
        foreach (var pin in s.Pins) s.RaisePin(pin);
        Assert.Same(s.Lock, opened);
        Assert.False(s.Lock);
        Assert.All(s.Pins, p => Assert.Equal(RigidbodyType2D.Static, p.GetComponent<Rigidbody2D>().bodyType));
        Assert.False(PlayerMovement2D.isStunned);
        Assert.False(Cursor.visible);
        // A second use then finds the door open and shows its "open" sprite.
        Press(Input.Interact);
        Assert.Equal("open", s.LockedDoor.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Quests_TitleAdvancesOnTheQuestObject_QuestTextGoes()
    {
        GameObject text = null;
        // A QuestText object is added so the quest change can be seen to start its exit.
        var s = World.Boot(d => text = Make("QuestText", 0f, 3f, typeof(Animator), typeof(QuestText)));
        Assert.Equal("Прочитать записку", s.QuestTitle.text);
        s.WalkTo(2f);
        Press(Input.Interact);
        Assert.Equal("Найти ключ-карту", s.QuestTitle.text);
        // The quest change sets the text's Destroy flag. DestroyText is sent by hand, as an
        // animation event would send it, and the object is gone one step later.
        Assert.True(text.GetComponent<Animator>().GetBool("Destroy"));
        text.SendMessage("DestroyText");
        Engine.Step();
        Assert.False(text);
    }

    [Fact]
    public void Dialogue_ShowsTheLinesInTurnThenClears()
    {
        var s = World.Boot();
        s.WalkTo(2f);
        Press(Input.Interact);
        // The note's first line shows at once and each line stays 3 s. After the last one the box
        // is empty and isInteracting is false.
        Assert.Equal("Код от замка где-то рядом.", s.DialogueBox.text);
        Assert.True(dialogue_trigger.isInteracting);
        Engine.Run(3f);
        Assert.Equal("Ключ-карта у охраны.", s.DialogueBox.text);
        Engine.Run(3f);
        Assert.Equal("", s.DialogueBox.text);
        Assert.False(dialogue_trigger.isInteracting);
    }

    [Fact]
    public void OneTimeProps_TalkAndGoAfterOneUse()
    {
        Paket paket = null;
        Phone phone = null;
        Ventelatia vent = null;
        Victim victim = null;
        BoxCollider2D passage = null;
        var s = World.Boot(d =>
        {
            paket = Prop<Paket>("Paket", -3f, 0f);
            Engine.Set(paket, "dialogue", d.Dialogue(paket.gameObject, "Пакет."));
            phone = Prop<Phone>("Phone", -5f, 0f, typeof(AudioSource));
            Engine.Set(phone, "dialogue", d.Dialogue(phone.gameObject, "Телефон."));
            vent = Prop<Ventelatia>("Vent", -7f, 0f);
            Engine.Set(vent, "dialogue", d.Dialogue(vent.gameObject, "Вентиляция."));
            passage = Make("Passage", -7f, 3f, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
            passage.enabled = false;
            Engine.Set(vent, "col", passage);
            victim = Prop<Victim>("Victim", -9f, 0f, typeof(PlayableDirector));
            Engine.Set(victim, "dir", victim.GetComponent<PlayableDirector>());
            victim.scene = 2;
        });
        // Walks to a prop, checks its hint, uses it and checks the hint is destroyed. It returns
        // the line shown, after waiting 3 s so the dialogue ends before the next use.
        string Use(float x, string name)
        {
            s.WalkTo(x);
            var hint = GameObject.Find(name + "Hint");
            Assert.NotNull(hint);
            Press(Input.Interact);
            Assert.False(hint);
            string line = s.DialogueBox.text;
            Engine.Run(3f);
            return line;
        }

        Assert.Equal("Пакет.", Use(-3f, "Paket"));
        // The bag loses its collider and its sprite.
        Assert.Null(paket.GetComponent<Collider2D>());
        Assert.False(paket.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("Телефон.", Use(-5f, "Phone"));
        // The phone starts its sound and removes only its own component, so the GameObject stays.
        Assert.True(phone.GetComponent<AudioSource>().isPlaying);
        Assert.False(phone);
        Assert.NotNull(GameObject.Find("Phone"));
        Assert.Equal("Вентиляция.", Use(-7f, "Vent"));
        // The vent removes its own collider and enables the hidden passage collider above it.
        Assert.Null(vent.GetComponent<Collider2D>());
        Assert.True(passage.enabled);
        Use(-9f, "Victim");
        // The victim starts its director and hides. SwitchScene then loads its scene field, 2,
        // after one step.
        Assert.Equal(PlayState.Playing, victim.GetComponent<PlayableDirector>().state);
        Assert.Null(victim.GetComponent<Collider2D>());
        Assert.False(victim.GetComponent<SpriteRenderer>().enabled);
        victim.SwitchScene();
        Engine.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void QuestGatedDialogue_DoorPlugOffItsQuest_SosedOnItsQuest()
    {
        Sosed sosed = null;
        GameObject bed = null;
        var s = World.Boot(d =>
        {
            var plug = Prop<DoorPlug>("Plug", -3f, 0f);
            Engine.Set(plug, "dialogue", d.Dialogue(plug.gameObject, "Заперто."));
            Engine.Set(plug, "D_2", d.Dialogue(Make("PlugLater", -3f, 0f), "Не сейчас."));
            // questNumber is 1 while quest 0 is current, so the plug gives its D_2 line instead.
            Engine.Set(plug, "questNumber", 1);
            sosed = Prop<Sosed>("Sosed", -6f, 0f, typeof(Animator));
            Engine.Set(sosed, "dialogue", d.Dialogue(sosed.gameObject, "Сосед спит."));
            bed = Hidden("Bed", -6f, 1f);
            Engine.Set(sosed, "Bed", bed);
        });
        s.WalkTo(-3f);
        Press(Input.Interact);
        Assert.Equal("Не сейчас.", s.DialogueBox.text);
        Engine.Run(3f);
        s.WalkTo(-6f);
        Press(Input.Interact);
        // The neighbour activates the bed, removes its collider and sets Duh for the dialogue. Duh
        // is cleared once the 3 s line ends.
        Assert.True(bed.activeSelf);
        Assert.Equal("Сосед спит.", s.DialogueBox.text);
        Assert.Null(sosed.GetComponent<Collider2D>());
        var anim = sosed.GetComponent<Animator>();
        Assert.True(anim.GetBool("Duh"));
        Engine.Run(3f);
        Assert.False(anim.GetBool("Duh"));
    }

    [Fact]
    public void SceneChanges_SavirDoorDoorTpAndTheMenu()
    {
        var s = World.Boot(d =>
        {
            var closed = Prop<SavirDoor>("SavirClosed", -3f, 0f);
            Engine.Set(closed, "dialogue", d.Dialogue(closed.gameObject, "Закрыто."));
            // Set returns its target, so the open door gets IsOpen and scene 3 in one expression.
            Engine.Set(Engine.Set(Prop<SavirDoor>("SavirOpen", -6f, 0f), "IsOpen", true), "LoadScene", 3);
        });
        s.WalkTo(-3f);
        Press(Input.Interact);
        // A closed SavirDoor only talks.
        Assert.Equal("Закрыто.", s.DialogueBox.text);
        s.WalkTo(-6f);
        Press(Input.Interact);
        // The open one starts fadeIn and loads scene 3 after 1 s: the index is still 0 at 0.96 s
        // and 3 by 1 s.
        Assert.True(GameObject.Find("Transition").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("fadeIn"));
        Engine.Run(0.96f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.04f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        // DoorTp loads its sceneIndex without waiting on a fade.
        s = World.Boot(d => Engine.Set(Prop<DoorTp>("DoorTp", -3f, 0f), "sceneIndex", 1));
        s.WalkTo(-3f);
        Press(Input.Interact);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        // The menu's LoadScene takes effect at the end of the next step.
        World.Boot(d => Make("Menu", 0f, 0f, typeof(LoadSceneTitle)));
        GameObject.Find("Menu").GetComponent<LoadSceneTitle>().LoadScene(2);
        Engine.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Timer_CountsDownOnItsTextAndReloadsTheSceneAtZero()
    {
        TimerBlowUp timer = null;
        // A 2 s timer that stops on quest 3, which this test never reaches.
        var s = World.Boot(d => timer = World.AddTimer(2, 3));
        var first = timer;
        var text = GameObject.Find("TimerText").GetComponent<TMP_Text>();
        first.StartTimer();
        // StartTimer writes 2 at once and 1 after 1 s. At zero the timer is gone and scene 0
        // reloads, which World's sceneLoaded handler rebuilds as a new DemoScene.
        Assert.Equal("2", text.text);
        Engine.Run(1f);
        Assert.Equal("1", text.text);
        Engine.Run(1f);
        Assert.False(first);
        Assert.NotSame(s, DemoScene.Current);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Settings_SavedValuesComeBackAfterARestart()
    {
        World.Boot();
        // Saves six settings. The second Boot restarts the engine, which reads the saved file
        // back, so the values must come through it.
        new GameSettings
        {
            masterVolume = 0.5f, musicVolume = 0.25f, sfxVolume = 0.75f,
            qualityLevel = 4, resolutionIndex = 2, fullScreenMode = FullScreenMode.Windowed,
        }.SaveToPlayerPrefs();
        World.Boot();
        var loaded = new GameSettings();
        loaded.LoadFromPlayerPrefs();
        Assert.Equal((0.5f, 0.25f, 0.75f, 4, 2, FullScreenMode.Windowed),
            (loaded.masterVolume, loaded.musicVolume, loaded.sfxVolume, loaded.qualityLevel, loaded.resolutionIndex, loaded.fullScreenMode));
    }
}
