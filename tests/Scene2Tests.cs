/*
 * Exercises the scene 2 manager, its butcher room trigger, the three monster kinds and the finish
 * trigger, mostly by advancing simulated time and checking positions, animator flags and the
 * statics that the manager and monsters share. The manager reads the vermacht and nightmare kill
 * counts to wake later waves by raising each monster type's static detect_dist and clearing its
 * freez_forward, so tests set those statics directly to skip earlier stages. Monsters are placed
 * on the z axis a given distance from a soldier at the origin, and pairs of Run calls bracket each
 * timed event between an earlier and a later check.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Scene 2, the butcher rooms: jobs 14 to 19.
/// </summary>
public class Scene2Tests : EngineTest
{
    public Scene2Tests()
    {
        // xUnit builds a fresh instance for each test but statics survive, so every test starts
        // with zero kills, a wake distance of 7, frozen monsters and 5 soldier lives.
        Manager_sc2.num_of_vermacht = Manager_sc2.num_of_nightmare = 0;
        Buther_room_vermaht.detect_dist = Buther_room_nightmare.detect_dist = Buther_room_cyclop.detect_dist = 7;
        Buther_room_vermaht.freez_forward = Buther_room_nightmare.freez_forward = Buther_room_cyclop.freez_forward = true;
        Soldier_Controller_sc2.SoldierLife = 5;
    }

    // The scene manager with its two gates, which slide along their local forward, here the x axis.
    static Manager_sc2 Manager()
    {
        var manager = Make<Manager_sc2>("manager", tag: "scene_manager");
        manager.butcher_gate_left = Point("left gate");
        manager.butcher_gate_right = Point("right gate");
        manager.butcher_gate_left.transform.position = new Vector3(2, 0, 5);
        manager.butcher_gate_right.transform.position = new Vector3(4, 0, 5);
        manager.butcher_gate_left.transform.rotation = manager.butcher_gate_right.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        return manager;
    }

    [Fact]
    public void Manager_switches_music_closes_the_gates_at_x_minus_1_wakes_the_vermacht_and_opens_the_right_gate_at_x_6()
    {
        var manager = Manager();
        var left = manager.butcher_gate_left.transform;
        var right = manager.butcher_gate_right.transform;
        Time.Step();
        Assert.True(manager.scene_2_music.isPlaying);
        manager.change_fon_music("butcher_music");
        Assert.False(manager.scene_2_music.isPlaying);
        Assert.True(manager.butcher_room_music.isPlaying);

        manager.start_closed_gates();
        // Two seconds carry the left gate from x 2 to its stop near -1, while the right gate keeps
        // its 2 unit offset; closing also raises the vermacht wake distance to 15.
        Run(2);
        Assert.InRange(left.position.x, -1.2f, -1);
        Assert.Equal(left.position.x + 2, right.position.x, 3);
        Assert.Equal(5, left.position.z, 3);
        Assert.Equal(15, Buther_room_vermaht.detect_dist);
        // The vermacht stay frozen for the first 8 seconds after closing and are released within
        // the next 1.5.
        Run(6);
        Assert.True(Buther_room_vermaht.freez_forward);
        Run(1.5f);
        Assert.False(Buther_room_vermaht.freez_forward);

        // Opening the right gate restores the scene music, and six seconds take that gate from x 4
        // to about 6.
        manager.start_open_RG();
        Assert.True(manager.scene_2_music.isPlaying);
        Assert.False(manager.butcher_room_music.isPlaying);
        Run(6);
        Assert.InRange(right.position.x, 6, 6.2f);
    }

    [Fact]
    public void Six_vermacht_kills_wake_the_nightmares_and_twelve_nightmare_kills_the_cyclops()
    {
        Manager();
        Manager_sc2.num_of_vermacht = 5;
        Manager_sc2.num_of_nightmare = 11;
        // Five vermacht kills and eleven nightmare kills are each one short of a threshold, so six
        // seconds pass with both later waves still at distance 7.
        Run(6);
        Assert.Equal(7, Buther_room_nightmare.detect_dist);
        Assert.Equal(7, Buther_room_cyclop.detect_dist);

        Manager_sc2.num_of_vermacht = 6;
        // With six vermacht kills the nightmares get distance 15 within 4.9 seconds but stay
        // frozen until between 4.9 and 5.1, while the cyclops remain frozen.
        Run(4.9f);
        Assert.Equal(15, Buther_room_nightmare.detect_dist);
        Assert.True(Buther_room_nightmare.freez_forward);
        Run(0.2f);
        Assert.False(Buther_room_nightmare.freez_forward);
        Assert.True(Buther_room_cyclop.freez_forward);

        Manager_sc2.num_of_nightmare = 12;
        // Twelve nightmare kills raise the cyclops' distance to 15 and release them within 5.1
        // seconds.
        Run(5.1f);
        Assert.Equal(15, Buther_room_cyclop.detect_dist);
        Assert.False(Buther_room_cyclop.freez_forward);
    }

    [Fact]
    public void Soldier_entering_the_butcher_trigger_changes_the_music_closes_the_gates_and_removes_it()
    {
        var manager = Manager();
        var trigger = Make<Butcher_trigger>("butcher trigger");
        Time.Step();
        // A touch with no tag leaves the music unchanged; only a Soldier-tagged collider acts.
        Touch(trigger);
        Run(0.1f);
        Assert.True(manager.scene_2_music.isPlaying);

        Touch(trigger, "Soldier");
        Run(0.1f);
        Assert.True(manager.butcher_room_music.isPlaying);
        Assert.True(manager.butcher_gate_left.transform.position.x < 2);
        // The trigger removes itself after acting, so it fires once.
        Assert.True(trigger == null);
    }

    [Fact]
    public void Vermacht_chases_within_detect_dist_kicks_close_and_dies_at_0_lives_counting_the_kill()
    {
        Make<Soldier_Controller_sc2>("soldier", 0, "Soldier");
        var vermacht = Make<Buther_room_vermaht>("vermacht", 8);
        // At z 8 the vermacht is beyond the starting distance of 7 from the soldier at the origin,
        // so it neither walks nor moves.
        Run(1);
        Assert.Equal(8, vermacht.transform.position.z);
        Assert.False(vermacht.anim.GetBool("walk"));

        Buther_room_vermaht.detect_dist = 15;
        // At distance 15 it reaches kicking range within three seconds and takes at least one
        // life.
        Run(3);
        Assert.True(vermacht.anim.GetBool("attack_kick"));
        Assert.True(vermacht.damage_sound.isPlaying);
        Assert.True(Soldier_Controller_sc2.SoldierLife < 5);

        // Three hits stop its agent and play the hit reaction without killing it; the fourth hit
        // below kills it, adds one to the vermacht count, and the object is gone within 5.1
        // seconds.
        for (int i = 0; i < 3; i++)
            Touch(vermacht);
        Assert.False(vermacht.agent.enabled);
        Assert.True(vermacht.anim.GetBool("get_hit"));
        Assert.True(vermacht.get_hit_sound.isPlaying);
        Time.Step();
        Assert.False(vermacht.anim.GetBool("die"));
        Touch(vermacht);
        Time.Step();
        Assert.True(vermacht.anim.GetBool("die"));
        Assert.True(vermacht.death.isPlaying);
        Assert.Equal(1, Manager_sc2.num_of_vermacht);
        Run(5.1f);
        Assert.True(vermacht == null);
    }

    [Fact]
    public void Vermacht_casts_fire_from_afar_only_when_its_raycast_meets_the_soldier_checker()
    {
        Make<Soldier_Controller_sc2>("soldier", 0, "Soldier");
        // The checker sits at z 1, between the soldier and the vermacht, which faces -z toward it
        // from z 8.
        var checker = Point("checker", 1);
        checker.AddComponent<Collider>();
        var vermacht = Make<Buther_room_vermaht>("vermacht", 8);
        vermacht.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
        vermacht.inst_point = Point("cast point", 7);
        vermacht.cast_fire = Point("cast fire", prefab: true);
        Run(6);
        // While the checker is untagged it does not count, so six seconds pass without a cast.
        Assert.False(vermacht.anim.GetBool("attack_cast"));

        checker.tag = "Soldier_checker";
        // Waits for the cast to begin, capped at 30 simulated seconds, so a cast that never starts
        // fails the assertion instead of looping forever.
        for (float end = Time.time + 30; !vermacht.anim.GetBool("attack_cast") && Time.time < end;)
            Time.Step();
        Assert.True(vermacht.anim.GetBool("attack_cast"));
        // The fire copy appears between 0.8 and 0.9 seconds into the cast, at the cast point's z
        // of 7, and the cast flag is cleared by 1.05 seconds.
        Run(0.8f);
        Assert.Empty(Copies("cast fire"));
        Run(0.1f);
        Assert.Equal(7, Assert.Single(Copies("cast fire")).position.z);
        Run(0.15f);
        Assert.False(vermacht.anim.GetBool("attack_cast"));
    }

    [Fact]
    public void Nightmare_of_scene_2_chases_with_the_static_detect_dist_and_dies_at_0_lives_counting_the_kill()
    {
        Make<Soldier_Controller_sc2>("soldier", 0, "Soldier");
        var nightmare = Make<Buther_room_nightmare>("nightmare", 8);
        Run(1);
        Assert.False(nightmare.anim.GetBool("walk"));

        Buther_room_nightmare.detect_dist = 15;
        Run(3);
        Assert.True(nightmare.anim.GetBool("attack"));
        Assert.True(nightmare.hit_sound.isPlaying);
        Assert.True(Soldier_Controller_sc2.SoldierLife < 5);

        // Three hits kill a nightmare, one fewer than a vermacht, and add one to the nightmare
        // count.
        for (int i = 0; i < 3; i++)
            Touch(nightmare);
        Time.Step();
        Assert.True(nightmare.anim.GetBool("Die"));
        Assert.Equal(1, Manager_sc2.num_of_nightmare);
    }

    [Fact]
    public void Cyclop_chases_attacks_close_and_its_death_opens_the_right_gate()
    {
        var manager = Manager();
        Make<Soldier_Controller_sc2>("soldier", 0, "Soldier");
        // At z 5 the cyclops is already within distance 7, so it walks and attacks without any
        // wake-up.
        var cyclop = Make<Buther_room_cyclop>("cyclop", 5);
        Run(2);
        Assert.True(cyclop.anim.GetBool("walk"));
        Assert.True(cyclop.anim.GetBool("attack_1"));

        // Four hits kill it; its death adds to num_of_vermacht, restores the scene music and
        // starts the right gate moving past its start at x 4.
        for (int i = 0; i < 4; i++)
            Touch(cyclop);
        Time.Step();
        Assert.True(cyclop.anim.GetBool("Dead"));
        Assert.Equal(1, Manager_sc2.num_of_vermacht);
        Assert.True(manager.scene_2_music.isPlaying);
        Run(1);
        Assert.True(manager.butcher_gate_right.transform.position.x > 4);
    }

    [Fact]
    public void Scene_2_monsters_hold_x_at_minus_0_93_only_once_unfrozen()
    {
        Make<Soldier_Controller_sc2>("soldier", 0, "Soldier");
        Make<Manager_sc2>("manager", tag: "scene_manager");
        MonoBehaviour[] monsters = { Make<Buther_room_vermaht>("vermacht", 20), Make<Buther_room_nightmare>("nightmare", 20), Make<Buther_room_cyclop>("cyclop", 20) };
        // While frozen, each monster sits at x -0.19; once released, it is set to -0.93 on the
        // next frame.
        Time.Step();
        foreach (var monster in monsters)
            Assert.Equal(-0.19f, monster.transform.position.x);

        Buther_room_vermaht.freez_forward = Buther_room_nightmare.freez_forward = Buther_room_cyclop.freez_forward = false;
        Time.Step();
        foreach (var monster in monsters)
            Assert.Equal(-0.93f, monster.transform.position.x);
    }

    [Fact]
    public void Soldier_entering_the_finish_trigger_shows_the_end_game_panel_2_seconds_later()
    {
        var finish = Make<Finish_trigger_controller_sc2>("finish");
        finish.End_game_panel = Point("end game panel");
        finish.End_game_panel.SetActive(false);
        Touch(finish, "Soldier");
        // The panel stays hidden at 1.9 seconds and is shown by 2.1.
        Run(1.9f);
        Assert.False(finish.End_game_panel.activeSelf);
        Run(0.2f);
        Assert.True(finish.End_game_panel.activeSelf);
    }
}
