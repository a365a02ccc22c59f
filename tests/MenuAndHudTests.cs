/*
 * Drives the main menu, both soldier controllers and both HUD controllers through the shared
 * EngineTest helpers, stepping simulated time and reading static fields, the loaded level, the
 * play state and the global ad counter. Life and weapon statics are set before each action because
 * the controllers share them, and ad counts are compared as differences from a value captured
 * first, since the counter keeps running across tests.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Jobs 1, 2, 3, 13 and 20: the main menu, both soldiers, both HUDs with their pause menus.
/// </summary>
public class MenuAndHudTests : EngineTest
{
    [Fact]
    public void Menu_plays_music_toggles_info_quits_and_starts_level_1_with_5_lives_and_10_weapons()
    {
        var menu = Make<Main_menu_controller>("menu");
        menu.infoGame = new GameObject("info");
        menu.infoGame.SetActive(false);
        // One step lets the menu start its music before the check.
        Time.Step();
        Assert.True(menu.menu_Music.isPlaying);

        menu.info();
        Assert.True(menu.infoGame.activeSelf);
        menu.info_exit();
        Assert.False(menu.infoGame.activeSelf);

        Soldier_Controller.SoldierLife = 1;
        Soldier_Controller.soldier_weapon = 0;
        menu.startGame();
        Assert.Equal(1, Application.loadedLevel);
        // Unity's overloaded equality reports a destroyed object as null, so this confirms the
        // level load removed the menu.
        Assert.True(menu == null);
        // Starting from 1 life and 0 weapons proves that startGame sets these values rather than
        // keeping old ones.
        Assert.Equal(5, Soldier_Controller.SoldierLife);
        Assert.Equal(10, Soldier_Controller.soldier_weapon);

        menu.exitGame();
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void Both_soldiers_lose_one_life_per_damage_message_with_or_without_a_value()
    {
        var soldier = Make<Soldier_Controller>("soldier", tag: "Soldier");
        var soldier_sc2 = Make<Soldier_Controller_sc2>("soldier_sc2", tag: "Soldier");
        Soldier_Controller.SoldierLife = 5;
        Soldier_Controller_sc2.SoldierLife = 5;

        soldier.transform.SendMessage("damage", 1);
        // The second message carries no argument and still costs a life: two messages take the
        // first soldier from 5 to 3, while the sc2 soldier takes one and ends on 4.
        soldier.transform.SendMessage("damage");
        soldier_sc2.transform.SendMessage("damage", 1);

        Assert.Equal(3, Soldier_Controller.SoldierLife);
        Assert.Equal(4, Soldier_Controller_sc2.SoldierLife);
    }

    [Fact]
    public void Hud_shows_lives_and_weapons_in_the_colour_of_the_lives_left()
    {
        var hud = Make<Interface_controller>("hud");
        Soldier_Controller.soldier_weapon = 10;
        (int lives, Color colour)[] cases = { (5, Color.white), (4, Color.yellow), (3, Color.red), (0, Color.red) };
        foreach (var (lives, colour) in cases)
        {
            Soldier_Controller.SoldierLife = lives;
            Time.Step();
            Assert.Equal("x" + lives, hud.N_lives.text);
            Assert.Equal(colour, hud.N_lives.color);
        }
        Assert.Equal("x10", hud.N_weapon.text);

        // A negative life count is shown as x0, not x-1.
        Soldier_Controller.SoldierLife = -1;
        Time.Step();
        Assert.Equal("x0", hud.N_lives.text);
    }

    [Fact]
    public void Hud_pause_menu_replays_with_an_ad_every_second_time_and_leaves_for_menu_or_level_2_with_an_ad()
    {
        var hud = Make<Interface_controller>("hud");
        Time.Step();
        Application.LoadLevel(1);
        int ads = Advertisement.adsShown;
        Soldier_Controller.SoldierLife = 2;
        Soldier_Controller.soldier_weapon = 3;

        // Two replays raise the ad count by one only, and each replay restores 5 lives and 10
        // weapons from the 2 and 3 set above.
        hud.Replay_lvl();
        hud.Replay_lvl();
        Assert.Equal(ads + 1, Advertisement.adsShown);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(5, Soldier_Controller.SoldierLife);
        Assert.Equal(10, Soldier_Controller.soldier_weapon);

        hud.Quit_to_main_menu();
        Assert.Equal(0, Application.loadedLevel);
        hud.Next_level();
        Assert.Equal(2, Application.loadedLevel);
        // Leaving to the menu and to level 2 each show one ad, giving three over the captured
        // count.
        Assert.Equal(ads + 3, Advertisement.adsShown);

        hud.Quit_game();
        // Quitting from this HUD shows no ad, unlike the scene 2 HUD below.
        Assert.Equal(ads + 3, Advertisement.adsShown);
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void No_ads_once_the_paid_version_is_bought()
    {
        var hud = Make<Interface_controller>("hud");
        var hud_sc2 = Make<Interface_controller_sc2>("hud_sc2");
        Time.Step();
        PlayerPrefs.SetString("NoAds", "yes");
        try
        {
            int ads = Advertisement.adsShown;
            hud.Quit_to_main_menu();
            hud_sc2.Quit_game();
            Assert.Equal(ads, Advertisement.adsShown);
        }
        finally
        {
            // The flag is cleared in finally, so the purchase does not carry into later tests even
            // when an assertion fails, because PlayerPrefs is not reset between tests.
            PlayerPrefs.SetString("NoAds", "");
        }
    }

    [Fact]
    public void Scene_2_hud_shows_its_soldier_and_its_pause_menu_shows_an_ad_before_quitting()
    {
        var hud = Make<Interface_controller_sc2>("hud_sc2");
        Soldier_Controller_sc2.SoldierLife = 4;
        Soldier_Controller_sc2.soldier_weapon = 7;
        Time.Step();
        Assert.Equal("x4", hud.N_lives.text);
        // Four lives map to yellow, the same rule as the scene 1 HUD.
        Assert.Equal(Color.yellow, hud.N_lives.color);
        Assert.Equal("x7", hud.N_weapon.text);

        int ads = Advertisement.adsShown;
        hud.Quit_game();
        // This HUD shows an ad before quitting.
        Assert.Equal(ads + 1, Advertisement.adsShown);
        Assert.False(Application.isPlaying);

        hud.Next_level();
        Assert.Equal(2, Application.loadedLevel);
        hud.Quit_to_main_menu();
        Assert.Equal(0, Application.loadedLevel);
    }
}
