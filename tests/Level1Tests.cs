using UnityEngine;
using Xunit;

/// <summary>
/// Level 1 (em_maze): jobs 4 to 12.
/// </summary>
public class Level1Tests : EngineTest
{
    [Fact]
    public void Soldier_entering_the_trigger_makes_the_wall_fall_and_nothing_else_does()
    {
        var wall = Make<Fall_wall_controller>("wall", tag: "fall_down_wall");
        var trigger = Make<Trigger_controller>("trigger");
        Time.Step();

        Touch(trigger, "bullet");
        Assert.False(wall.fall_sound.isPlaying);
        Assert.False(wall.anim.GetBool("fall_down"));

        Touch(trigger, "Soldier");
        Assert.True(wall.fall_sound.isPlaying);
        Assert.True(wall.anim.GetBool("fall_down"));
    }
}
