using UnityEngine;
using Xunit;
using static DemoScene;

/// <summary>One test per job, through the scripts as the example joins them.</summary>
public class JobTests
{
    [Fact]
    public void Door_TeleportsBehindTheFade()
    {
        var s = World.Boot();
        s.WalkTo(4f);
        Press(Input.Interact);
        s.WalkTo(9f);
        Press(Input.Interact);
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
}
