using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Buther_room_cyclop : MonoBehaviour {

    private Transform soldier; // контроллер солдата
    public NavMeshAgent agent; //для навигации
    public Animator anim; //для вызова анимации

    public float gethitTime = 0.5f; //время получения удара
    private float timetohit; //для таймера удара
    public int lifeofCyclop = 4; // колво жизней
    private bool die_trig = true;//триггер смерти. для проведения смерти в одну итерацию без дефектов

    public AudioSource get_hit_sound;
    public AudioSource death;
    public AudioSource damage_sound; //звук когда получает урон

    private GameObject manager; //объект - глобальный контроллер

    public static float detect_dist = 7;

    public static bool freez_forward = true;

    // Use this for initialization
    void Start ()
    {
        soldier = GameObject.FindGameObjectWithTag("Soldier").transform;//контроллер солдата
        manager = GameObject.FindGameObjectWithTag("scene_manager");
        StartCoroutine("soldierDetect");
        StartCoroutine("findPath");
    }

    /// <summary>
    /// нахождения пути к солдату и запуска анимации
    /// </summary>
    /// <returns></returns>
    private IEnumerator findPath()
    {
        while (true)
        {
            if (soldier != null)
            {
                if (Vector3.Distance(transform.position, soldier.position) < detect_dist)
                {
                    agent.SetDestination(soldier.position);  //старт навигации
                    anim.SetBool("walk", true); //Запуск анимации ходьбы
                }
                else
                {
                    //если солдат не обнаружин анимация пустая
                    anim.SetBool("walk", false);
                    agent.enabled = false; //выкл. навиг.
                }

                yield return new WaitForSeconds(0.1f);
            }
            else break;
        }
    }

    /// <summary>
    /// детектирование солдата вблизи
    /// </summary>
    /// <returns></returns>
    private IEnumerator soldierDetect()
    {
        while (true)
        {
            if (soldier == null) break;

            //если дистанция атаки ближняя, удар ногой
            if (Vector3.Distance(transform.position, soldier.position) < 1.8f)
            {
                anim.SetBool("attack_1", true);
            }
            else
            {
                //если солдат далек то удара нет
                anim.SetBool("attack_1", false);
            }
            yield return new WaitForSeconds(0.57f);//задержка для анимации 
        }
    }

    /// <summary>
    /// убувает монстра
    /// </summary>
    public void damage()
    {

        StopAllCoroutines(); //приостановка всех процессов
        agent.enabled = false;//отключение навигации
        anim.SetTrigger("Dead"); //запуск мертвой анимации
        gameObject.GetComponent<CapsuleCollider>().enabled = false; //отключение колайдера ибо монстр уже мертв, никаких повреждений

        //фоновые звуки
        death.Play();

        manager.SendMessage("start_open_RG"); //старт открытия правых ворот
        Manager_sc2.num_of_vermacht++; //счетчик срубленных гадов
        Destroy(gameObject, 5);//уничтожение объекта, после завершения анимации(задержка в 5 секунд)
    }

    /// <summary>
    /// событие при столкновении с нулевым колайдером пули
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {

        //если пуля
        if (other.gameObject.tag == "bullet")
        {
            Destroy(other.gameObject);//уничтожение пули
            
            anim.SetBool("get_hit", true); //анимация реакции после попадания пули

            //фоновые звуки
            get_hit_sound.Play();

            timetohit = Time.time;//отмечаем время отсчета получения удара

            lifeofCyclop--;// вычитаем 1 жизнь у монстра

        }
    }

    // Update is called once per frame
    void Update()
    {

        bool r = true;
        //если прошло 0.5 секунд после попадания
        if (Time.time > timetohit + gethitTime)
        {
            anim.SetBool("get_hit", false); //убираем реакцию
            agent.enabled = true;//включаем навигацию обратно
        }

        //если минимальное кол-во жизней то убей
        if (lifeofCyclop == 0 & die_trig == r)
        {
            damage(); //вызов функции убийства
            die_trig = false;
        }

        //СОХРАНЯТЬ X=-0.93 ЧТОБЫ МОНСТР НЕ ПРОСКАКИВАЛ В БЕЗДНУ
        if (!(transform.position.x == -0.93f)&!freez_forward)
            transform.position = new Vector3(-0.93f, transform.position.y, transform.position.z);
    }
}
