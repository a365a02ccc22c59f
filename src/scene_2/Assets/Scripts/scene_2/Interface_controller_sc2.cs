using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Контроллер для панели паузы и для отображения текста с количеством жизней
/// </summary>
public class Interface_controller_sc2 : MonoBehaviour
{

    // показ рекламы
    static int advCount = 0;

    public Text N_lives; //Отображение количество жизней
    public Text N_weapon; //Отображение количество оружия

    public Text N_times; //Текст счета времени

    void Start()
    {
        //если еще не куплена платная версия
        if (PlayerPrefs.GetString("NoAds") != "yes")
        {
            if (Advertisement.isSupported)
            {
                // Инициализация системы рекламы, id взят с сайта unity3d
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            }
            else
            {
                Debug.Log("Platform is not supported");
            }
        }
    }

    void Update()
    {
        //показ количества жизней
        if (Soldier_Controller_sc2.SoldierLife >= 0)
        {
            N_lives.text = "x" + Soldier_Controller_sc2.SoldierLife.ToString();
        }

        // изменение цвета текста исходя от кол-ва жизней
        switch (Soldier_Controller_sc2.SoldierLife)
        {
            case 4:
                N_lives.color = Color.yellow;
                break;
            case 3:
                N_lives.color = Color.red;
                break;
            case 2:
                N_lives.color = Color.red;
                break;
            case 1:
                N_lives.color = Color.red;
                break;
            case 0:
                N_lives.color = Color.red;
                break;
        }

        if (Soldier_Controller_sc2.SoldierLife > 4)
        {
            N_lives.color = Color.white;
        }

        //показ количества оружия
        if (Soldier_Controller_sc2.soldier_weapon >= 0)
        {
            N_weapon.text = "x" + Soldier_Controller_sc2.soldier_weapon.ToString();
        }
    }


    /// <summary>
    /// Перезагрузка сцены, при каждом втором перезапуске показывается реклама
    /// </summary>
    public void Replay_lvl()
    {
        if (PlayerPrefs.GetString("NoAds") != "yes")
        {
            advCount++;
            //показ рекламы через раз
            if (Advertisement.IsReady() && advCount % 2 == 0)
            {
                Advertisement.Show();
            }
        }

        Application.LoadLevel(Application.loadedLevel);

        //возвращение жизней и оружия
        Soldier_Controller_sc2.SoldierLife = 5;
        Soldier_Controller_sc2.soldier_weapon = 10;
    }

    /// <summary>
    /// выход из игры. если реклама не отключена, будет показана реклама
    /// </summary>
    public void Quit_game()
    {
        if (PlayerPrefs.GetString("NoAds") != "yes")
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }

        Application.Quit();
    }

    /// <summary>
    /// выход в главное меню. если реклама не отключена, будет показана реклама
    /// </summary>
    public void Quit_to_main_menu()
    {
        if (PlayerPrefs.GetString("NoAds") != "yes")
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }

        Application.UnloadLevel(2);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// переход на следующий уровень
    /// </summary>
    public void Next_level()
    {
        Application.UnloadLevel(1);
        Application.LoadLevel(2);//если сцена будет поменяна или ликвидирована, этот код необходимо поменять
    }


}
