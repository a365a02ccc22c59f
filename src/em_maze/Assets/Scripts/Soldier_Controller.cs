using UnityEngine;

/// <summary>
/// Контроллер солдата(игрока) первого уровня: жизни и оружие, которые показывает интерфейс
/// </summary>
public class Soldier_Controller : MonoBehaviour {

    public static int SoldierLife = 5; // колво жизней
    public static int soldier_weapon = 10; // колво оружия

    /// <summary>
    /// удар монстра, вычитаем 1 жизнь. без параметра, чтобы доходили и damage, и damage с уроном
    /// </summary>
    public void damage()
    {
        SoldierLife--;
    }
}
