using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Nightmare_controller : MonoBehaviour {

    private Transform soldier; // контроллер солдата
    public NavMeshAgent agent; //для навигации
    public Animator anim; //для вызова анимации

    public float gethitTime = 0.5f; //время получения удара
    private float timetohit; //для таймера удара
    public int lifeofNightmare = 3; // колво жизней
    private bool die_trig = true; //триггер смерти. для проведения смерти в одну итерацию без дефектов

    public AudioSource hit_sound;
    public AudioSource death;

    public float detect_dist = 7; //дистанция обнаружения

    // Use this for initialization
    void Start()
    {
        soldier = GameObject.FindGameObjectWithTag("Soldier").transform;//Поиск солдата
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
                    agent.SetDestination(soldier.position); //старт навигации
                    anim.SetBool("walk", true); //Запуск анимации ходьбы
                }
                else
                {
                    //если солдат не обнаружин анимация пустая
                    anim.SetBool("walk", false);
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
            if (Vector3.Distance(transform.position, soldier.position) < 1.5f)
            {
                anim.SetBool("attack", true); //проигрывание анимации
                soldier.SendMessage("damage", 1); //нанесение урона 

                hit_sound.Play();
            }
            else
            {
                //если солдат далек то удара нет
                anim.SetBool("attack", false);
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
        agent.enabled = false; //отключение навигации
        anim.SetTrigger("Die"); //запуск мертвой анимации
        gameObject.GetComponent<CapsuleCollider>().enabled = false; //отключение колайдера ибо монстр уже мертв, никаких повреждений

        //фоновые звуки
        death.Play();

        Destroy(gameObject, 5); //уничтожение объекта, после завершения анимации(задержка в 5 секунд)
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
            Destroy(other.gameObject); //уничтожение пули
            agent.enabled = false; //отключение навигации
            anim.SetBool("gethit", true); //анимация реакции после попадания пули

            //фоновые звуки
            hit_sound.Play();
            
            timetohit = Time.time; //отмечаем время отсчета получения удара

            lifeofNightmare--; // вычитаем 1 жизнь у монстра
        }
    }

    // Update is called once per frame
    void Update()
    {
        bool r = true;
        //если прошло 0.5 секунд после попадания
        if (Time.time > timetohit + gethitTime)
        {
            anim.SetBool("gethit", false); //убираем реакцию
            agent.enabled = true; //включаем навигацию обратно
        }

        //если минимальное кол-во жизней то убей
        if (lifeofNightmare == 0 & die_trig == r)
        {
            damage(); //вызов функции убийства
            die_trig = false;
        }

        //ВСЕГДА СОХРАНЯТЬ X=-0.19 ЧТОБЫ МОНСТР НЕ ПРОСКАКИВАЛ В БЕЗДНУ! АААААААААААААААААААААААААААА
        if(transform.position.x != -0.19f)
        transform.position = new Vector3(-0.19f, transform.position.y, transform.position.z);
    }
}
