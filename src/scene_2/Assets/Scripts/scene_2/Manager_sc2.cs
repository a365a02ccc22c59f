using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager_sc2 : MonoBehaviour {

    public AudioSource scene_2_music; //фоновая музыка
    public AudioSource butcher_room_music;//фоновая музыка

    public GameObject butcher_gate_left; //левые ворота
    public GameObject butcher_gate_right;//правые ворота


    public static int num_of_vermacht = 0;//счетчик срубленных гадов
    public static int num_of_nightmare = 0;//счетчик срубленных гадов

    // Use this for initialization
    void Start ()    {
	    scene_2_music.Play();
	}

    /// <summary>
    /// смена фоновой музыки
    /// </summary>
    /// <param name="music_name"></param>
    public void change_fon_music(string music_name)
    {
        scene_2_music.Stop();

        if (music_name == "butcher_music")
        {
            butcher_room_music.Play();
        }
    }

    /// <summary>
    /// start_closed_gates - запуск закрытия ворот первой комнаты
    /// </summary>
    public void start_closed_gates()
    {
        StartCoroutine("close_gates");
        Debug.Log("In function!");
    }

    /// <summary>
    /// start_open_RG - запуск открытия правых ворот
    /// </summary>
    public void start_open_RG()
    {
        StartCoroutine("open_right_gate");
        butcher_room_music.Stop();
        scene_2_music.Play();
    }

    /// <summary>
    ///close_gates - закрытие ворот первой комнаты
    /// </summary>
    /// <returns></returns>
    private IEnumerator close_gates()
    {
        while (true)
        {
            if (butcher_gate_left != null & butcher_gate_right != null)
            {
                //если ворота не закрыты то движение с заданной скоростью
                if (butcher_gate_left.transform.position.x > -1)
                {
                    butcher_gate_left.transform.Translate(-Vector3.forward * 5 * Time.deltaTime);
                    butcher_gate_right.transform.Translate(-Vector3.forward * 5 * Time.deltaTime);
                }
                else
                {
                    //заставить монстров бежать к солдату
                    Buther_room_vermaht.detect_dist = 15;
                    Invoke("Enable_freeze_forward_V", 7);
                }

                yield return new WaitForSeconds(0.04f);
            }
            else break;
        }
    }

    /// <summary>
    /// open_right_gate - выполняет открытие правых ворот
    /// </summary>
    /// <returns></returns>
    private IEnumerator open_right_gate()
    {
        while (true)
        {
            if (butcher_gate_right != null)
            {
                //если ворота не открыты то открыть движением заданной скорости
                if (butcher_gate_right.transform.position.x < 6 )
                {
                    butcher_gate_right.transform.Translate(Vector3.forward * 5 * Time.deltaTime);
                }

                yield return new WaitForSeconds(0.07f);
            }
            else break;
        }
    }
    /// <summary>
    /// Enable_freeze_forward_V - выключение задержки монстрам в первой комнате, и сие означает что они бегут к солдату
    /// </summary>
    void Enable_freeze_forward_V()
    {
        Buther_room_vermaht.freez_forward = false;
    }

    // Update is called once per frame
    void Update ()
    {

        
        //если 6 гадов
        if (num_of_vermacht == 6)
        {
            //заставить следующих монстров бежать к солдату
            Buther_room_nightmare.detect_dist = 15;
            Invoke("Enable_freeze_forward_N", 5);
        }

        //если 12 гадов
        if (num_of_nightmare == 12)
        {
            //заставить следующих монстров бежать к солдату
            Buther_room_cyclop.detect_dist = 15;
            Invoke("Enable_freeze_forward_C", 5);
        }
        Debug.Log(num_of_nightmare);
    }

    void Enable_freeze_forward_N()
    {
        Buther_room_nightmare.freez_forward = false;
    }

    void Enable_freeze_forward_C()
    {
        Buther_room_cyclop.freez_forward = false;
    }
}
