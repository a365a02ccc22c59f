using UnityEngine;

/// <summary>
/// Триггер выше показ запуска панели конца игры
/// </summary>
public class Finish_trigger_controller_sc2 : MonoBehaviour
{


    //панель конца игры
    public GameObject End_game_panel;

    /// <summary>
    /// Столкновение с триггером
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        //если солдат
        if (other.tag == "Soldier")
        {
            Invoke("Show_End_Game_panel", 2); // показ с задержкой в 2 секунды
        }
    }

    /// <summary>
    /// показ панели
    /// </summary>
    void Show_End_Game_panel()
    {
        End_game_panel.SetActive(true);
    }
}
