using UnityEngine;

public class Butcher_trigger : MonoBehaviour {

    private GameObject manager; //объект - глобальный контроллер

	// Use this for initialization
	void Start ()
    {
        manager = GameObject.FindGameObjectWithTag("scene_manager");
    }


    /// <summary>
    /// событие столкновения с триггером столкновения
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        //если солдат
        if(other.tag == "Soldier")
        {
            manager.SendMessage("change_fon_music", "butcher_music"); //смена фоновой музыки
            manager.SendMessage("start_closed_gates"); //закрытие ворот в начальной комнате

            Destroy(this.gameObject);//уничтожение объекта
        }
    }
}
