using UnityEngine;


/// <summary>
/// Контроллер главного меню
/// </summary>
public class Main_menu_controller : MonoBehaviour {


    public AudioSource menu_Music; //Музыка в главном меню

    public GameObject infoGame; //панель с информацией об игре

    void Start ()
    {
        //включение музыки
        menu_Music.Play();
    }
	

    /// <summary>
    /// Запуск игры(уровня)
    /// </summary>
    public void startGame()
    {
        Application.UnloadLevel(0);
        Application.LoadLevel(1);//если сцена с уровнем будет поменяна или ликвидирована, этот код необходимо поменять

        Soldier_Controller.SoldierLife = 5; //Задача здоровья
        Soldier_Controller.soldier_weapon = 10; //Задача оружия
    }
    /// <summary>
    /// Показать информацию об игре
    /// </summary>
    public void info()
    {
        infoGame.SetActive(!infoGame.activeSelf);
    }
    /// <summary>
    /// Выключить информацию об игре
    /// </summary>
    public void info_exit()
    {
        infoGame.SetActive(!infoGame.activeSelf);
    }
    /// <summary>
    /// Выход из игры
    /// </summary>
    public void exitGame()
    {
        Application.Quit();
    }
}
