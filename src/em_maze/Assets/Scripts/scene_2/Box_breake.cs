using UnityEngine;

/// <summary>
/// Разрушение ящиков выстрелом
/// </summary>
public class Box_breake : MonoBehaviour {

    public Transform break_box; //префаб с ящиком при уничтожении
    public AudioSource break_box_fx; //Звато проигрываемый при разрушении

    public int box_HP = 10;

    // Update is called once per frame
    void Update () {
        //если здоровье закончилось
		if(box_HP == 0)
        {
            Instantiate(break_box, transform.position, transform.rotation); //показ разрушенного ящика
            break_box_fx.Play(); //проигрывание звука

            Destroy(this.gameObject);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        //если пуля
        if (other.tag == "bullet")
        {
            box_HP--;
        }
    }
}
