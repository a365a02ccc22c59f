// The start: plays Unity's part for one pass through the game. It builds each level in code as its scene
// would hold it, steps frames, delivers contacts and clicks, and prints what a player would see as it
// happens. Unity's log (Debug.Log) goes to stderr.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// Each view returns what the player would see now, or null when it has nothing to show. A view's
// place in this list is its place in the printout, and index 0 is the ad view added below.
var views = new List<Func<string>>(); // what the player sees, printed each time it changes
// The last text each view returned, null included, keyed by the delegate itself.
var seen = new Dictionary<Func<string>, string>();

void Say(string text) => Console.WriteLine($"[{Time.time,6:0.00} s] {text}");

void Play(float seconds)
{
    // Steps 0.02 s frames until the given time has passed, so Play(0.5f) is about 25 frames. It
    // stops early once Application.Quit clears isPlaying.
    for (float end = Time.time + seconds; Time.time < end && Application.isPlaying;)
    {
        Time.Step();
        foreach (var view in views)
        {
            // Every view is read after each whole frame, after that frame's due Destroys, so a
            // destroyed object no longer counts.
            string now = view();
            // A text is printed only when it differs from what the same view gave after the
            // previous frame. Because null is stored too, a view that goes from "the rhino runs at
            // the soldier" to null and back prints the line again.
            if (now != null && now != seen.GetValueOrDefault(view))
                Say(now);
            seen[view] = now;
        }
    }
}

// Only exact red and exact yellow are named; any other colour, not just white, prints as white.
string Colour(Color c) => c.Equals(Color.red) ? "red" : c.Equals(Color.yellow) ? "yellow" : "white";

void Hud(Text lives, Text weapons) => views.Add(() => $"HUD: lives {lives.text} ({Colour(lives.color)}), weapons {weapons.text}");

void Shoot(Component target, int shots)
{
    Say($"the soldier shoots the {target.gameObject.name} {shots} times");
    for (int i = 0; i < shots; i++)
    {
        // A fresh object tagged "bullet" stands for each shot. Its Collider goes to every
        // MonoBehaviour on the target that has OnTriggerEnter, and the bullet objects stay in the
        // scene.
        target.SendMessage("OnTriggerEnter", new GameObject("bullet") { tag = "bullet" }.AddComponent<Collider>());
        // Gives the target about 15 frames between shots.
        Play(0.3f);
    }
}

GameObject Point(string name, Vector3 position)
{
    // A bare object with only its Transform: a spawn point, a panel or, once set inactive, a
    // prefab.
    var point = new GameObject(name);
    point.transform.position = position;
    return point;
}

T Body<T>(T script) where T : Component
{
    // A collider lets Physics.Raycast meet the object and lets GetComponent<Collider>() find one,
    // as the trigger contacts below need for the soldier.
    script.gameObject.AddComponent<CapsuleCollider>();
    return script;
}

// Reads the count kept by the Advertisements stub, so each ad shown in any level prints one line.
views.Add(() => Advertisement.adsShown > 0 ? $"an ad is shown ({Advertisement.adsShown} so far)" : null);

// Main menu (level 0)
var menu = Host.Make<Main_menu_controller>("main menu");
menu.infoGame = Point("info panel", default);
// The panel starts hidden, so the first frame prints "info panel hidden".
menu.infoGame.SetActive(false);
views.Add(() => menu.menu_Music.isPlaying ? "main menu, its music playing" : null);
views.Add(() => menu.infoGame.activeSelf ? "info panel shown" : "info panel hidden");
// The first frame runs the menu's Start.
Play(0.5f);
menu.info();
Play(0.5f);
menu.info_exit();
Play(0.5f);
Say("click Play");
menu.startGame();

// Level 1, em_maze (of the views, the ads' one stays)
views.RemoveRange(1, views.Count - 1);
// The soldier's lives and weapons are static, so they can be read before any level object exists,
// and they carry over from level to level.
Say($"level {Application.loadedLevel}: the soldier has {Soldier_Controller.SoldierLife} lives and {Soldier_Controller.soldier_weapon} weapons");
Body(Host.Make<Soldier_Controller>("soldier", new Vector3(-0.19f, 0, 0), "Soldier"));
var hud = Host.Make<Interface_controller>("HUD");
var spawner = Host.Make<Spawner>("spawner");
// Set inactive, this copy is a prefab: Time.Step, FindObjectsOfType and the count below skip it,
// and only Instantiate's active copies run.
var prefab = Body(Host.Make<Nightmare_controller>("nightmare"));
prefab.gameObject.SetActive(false);
spawner.nightmare = prefab.gameObject;
// Spawn points at z 30 and 32, far along the corridor from the soldier at z 0.
spawner.spawnPoz_1 = Point("spawn point 1", new Vector3(-0.19f, 0, 30));
spawner.spawnPoz_2 = Point("spawn point 2", new Vector3(-0.19f, 0, 32));
spawner.numOfspawn = 2;
// A nightmare 4 and a rhino 11 along z from the soldier, on the same x line.
var nightmare = Body(Host.Make<Nightmare_controller>("nightmare", new Vector3(-0.19f, 0, 4)));
var rhino = Body(Host.Make<Rhino_controller>("rhino", new Vector3(-0.19f, 0, 11)));
rhino.manager_ = spawner.gameObject;
Hud(hud.N_lives, hud.N_weapon);
// Only scripts on live objects count, so the inactive prefab is left out and each spawned copy
// adds one.
views.Add(() => $"nightmares in the maze: {UnityEngine.Object.FindObjectsOfType(typeof(Nightmare_controller)).Length}");
views.Add(() => nightmare.anim.GetBool("attack") ? "the nightmare hits the soldier" : null);
views.Add(() => nightmare.anim.GetBool("Die") ? "the nightmare is killed" : null);
views.Add(() => rhino.anim.GetBool("run") ? "the rhino runs at the soldier" : null);
views.Add(() => rhino.anim.GetBool("attack") ? "the rhino hits the soldier" : null);
views.Add(() => rhino.anim.GetBool("dead") ? "the rhino is killed" : null);
Play(1);
// Three shots for the nightmare and ten for the rhino, the counts the level 1 tests show killing
// each.
Shoot(nightmare, 3);
Shoot(rhino, 10);
// The tests show the rhino's death starting the spawner's first wave about three seconds later,
// inside these seven seconds.
Play(7);
Say("click Next level");
hud.Next_level();

// Scene 2, the butcher rooms
views.RemoveRange(1, views.Count - 1);
Play(0.02f); // the ad
Say($"level {Application.loadedLevel}: scene 2");
var manager = Host.Make<Manager_sc2>("manager", default, "scene_manager");
manager.butcher_gate_left = Point("left gate", new Vector3(2, 0, 5));
manager.butcher_gate_right = Point("right gate", new Vector3(4, 0, 5));
// Both gates turn to face +x, so a move along their local forward runs along world x, the axis the
// gate views watch from the left gate's start at x 2.
manager.butcher_gate_left.transform.rotation = manager.butcher_gate_right.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
var soldier = Body(Host.Make<Soldier_Controller_sc2>("soldier", new Vector3(-0.93f, 0, 0), "Soldier"));
// The checker sits 0.6 ahead of the soldier on z, nearer the vermacht at z 10 than the soldier is.
// A ray from the vermacht down that line therefore meets the checker first.
var checker = Point("soldier checker", new Vector3(-0.93f, 0, 0.6f));
checker.tag = "Soldier_checker";
checker.AddComponent<CapsuleCollider>();
var hud_sc2 = Host.Make<Interface_controller_sc2>("HUD");
var butcher_trigger = Host.Make<Butcher_trigger>("butcher room trigger", new Vector3(-0.93f, 0, 0.5f));
var vermacht = Body(Host.Make<Buther_room_vermaht>("vermacht", new Vector3(-0.93f, 0, 10)));
// Facing -z, toward the soldier at z 0.
vermacht.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
// Half a unit in front of the vermacht, at height 1. The inactive cast fire below is the prefab
// whose "(Clone)" copies the fires view counts.
vermacht.inst_point = Point("cast point", new Vector3(-0.93f, 1, 9.5f));
vermacht.cast_fire = Point("cast fire", default);
vermacht.cast_fire.SetActive(false);
var finish = Host.Make<Finish_trigger_controller_sc2>("finish trigger", new Vector3(-0.93f, 0, -5));
finish.End_game_panel = Point("end game panel", default);
finish.End_game_panel.SetActive(false);
Hud(hud_sc2.N_lives, hud_sc2.N_weapon);
views.Add(() => manager.butcher_room_music.isPlaying ? "butcher room music" : manager.scene_2_music.isPlaying ? "scene 2 music" : null);
views.Add(() => manager.butcher_gate_left.transform.position.x < 2 ? "the gates are closing" : null);
views.Add(() => manager.butcher_gate_left.transform.position.x <= -1 ? "the gates are closed" : null);
views.Add(() => vermacht.anim.GetBool("walk") ? "the vermacht runs at the soldier" : null);
views.Add(() => vermacht.anim.GetBool("attack_kick") ? "the vermacht kicks the soldier" : null);
views.Add(() => $"fires cast: {UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Count(t => ((Transform)t).gameObject.name == "cast fire(Clone)")}");
views.Add(() => vermacht.anim.GetBool("die") ? $"the vermacht is killed ({Manager_sc2.num_of_vermacht} killed)" : null);
views.Add(() => finish.End_game_panel.activeSelf ? "END GAME panel shown" : null);
Play(0.5f);
Say("the soldier walks into the butcher room");
// The soldier's CapsuleCollider, whose tag reads its object's tag "Soldier", stands in for the
// physics contact.
butcher_trigger.SendMessage("OnTriggerEnter", soldier.GetComponent<Collider>());
Play(4);
Shoot(vermacht, 4);
Play(1);
Say("the soldier walks to the finish");
// The soldier is moved onto the finish and the contact is delivered by hand, since the stubs have
// no physics to raise it.
soldier.transform.position = finish.transform.position;
finish.SendMessage("OnTriggerEnter", soldier.GetComponent<Collider>());
Play(2.5f);
