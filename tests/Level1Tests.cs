/*
 * Each test builds a fresh scene of level 1 objects and steps frames with Time.Step or Run. It
 * delivers bullets and the soldier by Touch, then checks what the scripts set: animator flags,
 * sounds playing, agent state, positions and the prefab copies found by Copies. Timed effects are
 * bracketed between two runs, such as before 4.9 s and after 5.1 s, so the checks hold however the
 * 0.02 s frames fall. The soldier's static lives are reset by hand, since loading level 0 clears
 * only the scene, and a destroyed object is checked by comparing it with null.
 */
using System.Linq;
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
        // One frame runs both scripts' Start before any contact.
        Time.Step();

        // A contact acts at once, inside SendMessage, so it is checked without stepping a frame.
        Touch(trigger, "bullet");
        Assert.False(wall.fall_sound.isPlaying);
        Assert.False(wall.anim.GetBool("fall_down"));

        Touch(trigger, "Soldier");
        Assert.True(wall.fall_sound.isPlaying);
        Assert.True(wall.anim.GetBool("fall_down"));
    }

    [Fact]
    public void Nightmare_chases_within_detect_dist_hits_close_reacts_to_bullets_and_dies_at_0_lives()
    {
        var soldier = Make<Soldier_Controller>("soldier", 0, "Soldier");
        Soldier_Controller.SoldierLife = 5;
        var nightmare = Make<Nightmare_controller>("nightmare", 8);
        // Moved off the x line to 3, the soldier is about 8.6 away. The check below expects the
        // script to pull x back to -0.19.
        nightmare.transform.position = new Vector3(3, 0, 8);
        Run(0.5f);
        Assert.False(nightmare.anim.GetBool("walk"));
        Assert.Equal(8, nightmare.transform.position.z);
        Assert.Equal(-0.19f, nightmare.transform.position.x);

        // With x back at -0.19 the soldier is 8 away, inside 9.
        nightmare.detect_dist = 9;
        // At the stub agent's default speed of 3.5 per second, 8 units take about 2.3 s, so 2.5 s
        // is enough to reach and hit.
        Run(2.5f);
        Assert.Equal(soldier.transform.position, nightmare.agent.destination);
        Assert.True(nightmare.anim.GetBool("walk"));
        Assert.True(nightmare.anim.GetBool("attack"));
        Assert.True(nightmare.hit_sound.isPlaying);
        Assert.True(Soldier_Controller.SoldierLife < 5);

        Touch(nightmare);
        Assert.False(nightmare.agent.enabled);
        Assert.True(nightmare.anim.GetBool("gethit"));
        // The agent comes back between 0.4 and 0.6 s after the hit.
        Run(0.4f);
        Assert.False(nightmare.agent.enabled);
        Run(0.2f);
        Assert.True(nightmare.agent.enabled);
        Assert.False(nightmare.anim.GetBool("gethit"));

        // With the earlier hit this is the second bullet. The third, below, kills, and Die shows
        // one frame later.
        Touch(nightmare);
        Time.Step();
        Assert.False(nightmare.anim.GetBool("Die"));
        Touch(nightmare);
        Time.Step();
        Assert.True(nightmare.anim.GetBool("Die"));
        Assert.False(nightmare.GetComponent<CapsuleCollider>().enabled);
        Assert.True(nightmare.death.isPlaying);
        // The body goes between 4.9 and 5.1 s after dying.
        Run(4.9f);
        Assert.False(nightmare == null);
        Run(0.2f);
        Assert.True(nightmare == null);
    }

    [Fact]
    public void Rhino_runs_at_the_soldier_hits_him_and_at_0_lives_starts_the_spawner_wave()
    {
        Make<Soldier_Controller>("soldier", 0, "Soldier");
        Soldier_Controller.SoldierLife = 5;
        var spawner = Make<Spawner>("spawner");
        spawner.nightmare = Make<Nightmare_controller>("nightmare", prefab: true).gameObject;
        // Both spawn points are one object at z 40, so each wave puts two copies there.
        spawner.spawnPoz_1 = spawner.spawnPoz_2 = Point("spawn point", 40);
        var rhino = Make<Rhino_controller>("rhino", 12);
        rhino.manager_ = spawner.gameObject;
        Time.Step();
        Assert.True(rhino.anim.GetBool("run"));
        Run(2);
        Assert.True(rhino.anim.GetBool("attack"));
        Assert.True(rhino.hit_sound.isPlaying);
        Assert.True(Soldier_Controller.SoldierLife < 5);

        Touch(rhino);
        Assert.Equal(2.2f, rhino.agent.speed);
        Assert.True(rhino.anim.GetBool("get_hit"));
        Assert.True(rhino.hit_sound_Rhino.isPlaying);
        // Nine more make ten bullets in all, which kills the rhino.
        for (int i = 0; i < 9; i++)
            Touch(rhino);
        Time.Step();
        Assert.True(rhino.anim.GetBool("dead"));
        Assert.False(rhino.agent.enabled);
        // The next test shows the first wave landing between 2.9 and 3.1 s after the waves start,
        // so one wave of two has come.
        Run(3.1f);
        Assert.Equal(2, Copies("nightmare").Length);
    }

    [Fact]
    public void Spawner_sends_numOfspawn_plus_1_waves_from_both_points_and_switches_the_music_back_once()
    {
        Make<Soldier_Controller>("soldier", -50, "Soldier");
        // An object tagged Destroy_Trigger; destroying it below is what brings the first music
        // back.
        var turret = new GameObject("turret") { tag = "Destroy_Trigger" };
        var spawner = Make<Spawner>("spawner");
        spawner.nightmare = Make<Nightmare_controller>("nightmare", prefab: true).gameObject;
        spawner.spawnPoz_1 = Point("spawn point 1", 30);
        spawner.spawnPoz_2 = Point("spawn point 2", 40);
        spawner.numOfspawn = 2;
        Time.Step();
        Assert.True(spawner.fonMusic.isPlaying);
        spawner.set_music("muson_2");
        Assert.False(spawner.fonMusic.isPlaying);
        Assert.True(spawner.fonMusic2.isPlaying);

        spawner.set_spawn_wave("other_room");
        spawner.set_spawn_wave("rhino_room");
        // No copy at 2.9 s, then one per point by 3.1 s.
        Run(2.9f);
        Assert.Empty(Copies("nightmare"));
        Run(0.2f);
        Assert.Equal(new float[] { 30, 40 }, Copies("nightmare").Select(n => n.position.z).OrderBy(z => z));
        // Three waves, numOfspawn plus 1, of two copies each give 6 copies by 8.1 s.
        Run(5);
        Assert.Equal(6, Copies("nightmare").Length);

        Object.Destroy(turret);
        Run(0.1f);
        Assert.True(spawner.fonMusic.isPlaying);
        Assert.False(spawner.fonMusic2.isPlaying);
        // After the switch back, a second muson_2 request plays the second track again.
        spawner.set_music("muson_2");
        Run(0.1f);
        Assert.True(spawner.fonMusic2.isPlaying);
    }

    [Fact]
    public void Turret_fires_every_fireRate_only_in_range_and_5_hits_blow_it_up()
    {
        // The soldier is 5 along z from the turret; at z 20 below he is out of range, and back at
        // 5 he is in range again.
        var soldier = Make<Soldier_Controller>("soldier", 5, "Soldier");
        var turret = Make<Turrel_controller>("turret");
        turret.soldier_ = soldier.gameObject;
        turret.Inst_poin = Point("barrel", 1);
        turret.bullet_prefab_ = Point("enemy bullet", prefab: true);
        turret.gun_fire = Point("gun fire", prefab: true);
        turret.explosion_turret = Point("explosion", prefab: true);
        // The turret fires on its first frame: one bullet copy and one gun fire copy.
        Time.Step();
        Assert.Single(Copies("enemy bullet"));
        Assert.Single(Copies("gun fire"));
        Assert.True(turret.fire_sound.isPlaying);
        // A second shot comes within the next 0.75 s.
        Run(0.75f);
        Assert.Equal(2, Copies("enemy bullet").Length);

        soldier.transform.position = new Vector3(0, 0, 20);
        // While the soldier is out of range for 1.5 s, no shot is added.
        Run(1.5f);
        Assert.Equal(2, Copies("enemy bullet").Length);

        soldier.transform.position = new Vector3(0, 0, 5);
        for (int i = 0; i < 4; i++)
            Touch(turret);
        Assert.False(turret.destroy_turrel.isPlaying);
        Touch(turret);
        Assert.True(turret.destroy_turrel.isPlaying);
        // Although the soldier is back in range, no bullet is fired while the turret dies. The
        // explosion appears between 0.95 and 1.05 s, and the turret is gone within 0.1 s after
        // that.
        Run(0.95f);
        Assert.Equal(2, Copies("enemy bullet").Length);
        Assert.Empty(Copies("explosion"));
        Run(0.1f);
        Assert.Single(Copies("explosion"));
        Assert.False(turret == null);
        Run(0.1f);
        Assert.True(turret == null);
    }

    [Fact]
    public void Soldier_entering_the_respawn_trigger_spawns_a_zombie_at_each_point_and_removes_it()
    {
        var trigger = Make<Respawn_by_trigger>("trigger");
        trigger.zombiePrefab = Point("zombie", prefab: true);
        trigger.spawnPozition_1 = Point("spawn point 1", 10);
        trigger.spawnPozition_2 = Point("spawn point 2", 20);
        // A bullet contact spawns nothing; only the Soldier tag does, and the trigger is gone by
        // the end of that frame.
        Time.Step();
        Touch(trigger);
        Time.Step();
        Assert.Empty(Copies("zombie"));

        Touch(trigger, "Soldier");
        Time.Step();
        Assert.Equal(2, Copies("zombie").Length);
        Assert.True(trigger == null);
    }

    [Fact]
    public void Yasher_chases_hits_without_a_value_slows_on_bullets_and_dies_at_0_lives()
    {
        Make<Soldier_Controller>("soldier", 0, "Soldier");
        Soldier_Controller.SoldierLife = 5;
        var yasher = Make<Yasher_controller>("yasher", 12);
        yasher.lifeofYasher = 2;
        // Moved to x 1, the yasher must be back on x -0.19 after one frame.
        yasher.transform.position = new Vector3(1, 0, 12);
        Time.Step();
        Assert.True(yasher.anim.GetBool("walk"));
        Assert.Equal(-0.19f, yasher.transform.position.x);
        Run(2.5f);
        Assert.True(yasher.anim.GetBool("attack"));
        Assert.True(Soldier_Controller.SoldierLife < 5);

        // The first bullet drops the agent speed to 1; with lifeofYasher set to 2, the second
        // bullet kills.
        Touch(yasher);
        Assert.Equal(1f, yasher.agent.speed);
        Assert.True(yasher.anim.GetBool("get_hit"));
        Time.Step();
        Assert.False(yasher.anim.GetBool("dead"));
        Touch(yasher);
        Time.Step();
        Assert.True(yasher.anim.GetBool("dead"));
        Assert.False(yasher.GetComponent<CapsuleCollider>().enabled);
        // Gone within 5.1 s of dying.
        Run(5.1f);
        Assert.True(yasher == null);
    }

    [Fact]
    public void Yasher_2_turns_at_turnSpeed_walks_while_far_attacks_when_close_and_always_falls()
    {
        // The soldier is at the origin. The far yasher is 10 along -x and the near one 1 along +z,
        // both facing +z.
        Make<Soldier_Controller>("soldier", 0, "Soldier").transform.position = new Vector3(0, 0, 0);
        var far = Make<Yasher_controller_2>("far yasher");
        far.transform.position = new Vector3(-10, 0, 0);
        far.gameObject.AddComponent<CharacterController>();
        var near = Make<Yasher_controller_2>("near yasher", 1);
        near.transform.position = new Vector3(0, 0, 1);
        near.gameObject.AddComponent<CharacterController>();
        Time.Step();
        // The far one must turn 90 degrees to face +x, and after one frame it has turned 90 · 0.02
        // = 1.8 degrees. Both sink 10 · 0.02 = 0.2 per frame through CharacterController.Move,
        // which has no ground to stop them.
        Assert.Equal(90 * Time.deltaTime, Vector3.Angle(Vector3.forward, far.transform.forward), 2);
        Assert.True(far.anim.GetBool("walk"));
        Assert.Equal(-10 * Time.deltaTime, far.transform.position.y, 3);
        Assert.True(near.anim.GetBool("attack"));
        Assert.False(near.anim.GetBool("walk"));
        Assert.Equal(-10 * Time.deltaTime, near.transform.position.y, 3);

        // At 5 away the yasher walks and at 1 it attacks, switching each frame the distance
        // changes.
        near.transform.position = new Vector3(0, 0, 5);
        Time.Step();
        Assert.True(near.anim.GetBool("walk"));
        Assert.False(near.anim.GetBool("attack"));
        near.transform.position = new Vector3(0, 0, 1);
        Time.Step();
        Assert.False(near.anim.GetBool("walk"));
        Assert.True(near.anim.GetBool("attack"));

        // After half a second the far one has moved toward the soldier along x.
        Run(0.5f);
        Assert.True(far.transform.position.x > -10);
    }

    [Fact]
    public void Ten_bullets_break_the_box_into_the_broken_box_prefab()
    {
        var box = Make<Box_breake>("box", 3);
        box.break_box = Point("broken box", prefab: true).transform;
        Time.Step();
        // Nine bullets leave the box whole. The tenth breaks it after one frame, and the copy
        // takes the box's z of 3.
        for (int i = 0; i < 9; i++)
            Touch(box);
        Time.Step();
        Assert.Empty(Copies("broken box"));

        Touch(box);
        Time.Step();
        Assert.Single(Copies("broken box"));
        Assert.Equal(3, Copies("broken box").Single().position.z);
        Assert.True(box.break_box_fx.isPlaying);
        Assert.True(box == null);
    }
}
