using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Buther_room_vermaht : MonoBehaviour {

    private Transform soldier; // контроллер солдата
    public NavMeshAgent agent; //для навигации
    public Animator anim; //для вызова анимации

    public float gethitTime = 0.5f; //время получения удара
    private float timetohit; //для таймера удара
    public int lifeofVermacht = 4; // колво жизней
    private bool die_trig = true;//триггер смерти. для проведения смерти в одну итерацию без дефектов

    public AudioSource get_hit_sound;
    public AudioSource death;
    public AudioSource damage_sound;

    public GameObject inst_point; //точка спавна файрбола

    public GameObject cast_fire; //огонь который спавниться

    public static float detect_dist = 7;

    public static bool freez_forward = true;

    // Use this for initialization
    void Start ()
    {
        soldier = GameObject.FindGameObjectWithTag("Soldier").transform;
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
                    agent.SetDestination(soldier.position);
                    anim.SetBool("walk", true);
                }
                else
                {
                    //если солдат не обнаружин анимация пустая
                    anim.SetBool("walk", false);
                    agent.enabled = false;
                }

                yield return new WaitForSeconds(0.1f);
            }
            else break;
        }
    }

    /// <summary>
    /// детектирование солдата вблизи и запуск атакующих анимаций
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
                anim.SetBool("attack_kick", true);
                soldier.SendMessage("damage", 1); //нанесение урона 
                damage_sound.Play(); //фоновый звук удара
            }
            else
            {
                //если солдат далек то удара нет
                anim.SetBool("attack_kick", false);
            }

            //если дистанция атаки дальняя, направляем луч и если луч попад в пола то запускается анимация и спавн файрбола
            RaycastHit Hit_;
            if (Vector3.Distance(transform.position, soldier.position) > 4 & Random.Range(0, 2) == 1)
                if (Physics.Raycast(transform.position, transform.forward, out Hit_, 10))
                {
                    Debug.Log(Hit_.collider.tag);
                    if (Hit_.collider.tag == "Soldier_checker")
                    {
                        anim.SetBool("attack_cast", true);
                        Invoke("instantiate_fire", 0.85f); // задержка		
                        Invoke("stop_cast", 1);
                    }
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
        anim.SetTrigger("die"); //запуск мертвой анимации
        gameObject.GetComponent<CapsuleCollider>().enabled = false; //отключение колайдера ибо монстр уже мертв, никаких повреждений

        //фоновые звуки
        death.Play();

        Manager_sc2.num_of_vermacht++;//счетчик срубленных гадов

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
            anim.SetBool("get_hit", true); //анимация реакции после попадания пули

            //фоновые звуки
            get_hit_sound.Play();

            timetohit = Time.time;//отмечаем время отсчета получения удара

            lifeofVermacht--;// вычитаем 1 жизнь у монстра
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
            agent.enabled = true; //включаем навигацию обратно
        }

        //если минимальное кол-во жизней то убей
        if (lifeofVermacht == 0 & die_trig == r)
        {
            damage(); //вызов функции убийства
            die_trig = false;
        }

        //СОХРАНЯТЬ X=-0.93 ЧТОБЫ МОНСТР НЕ ПРОСКАКИВАЛ В БЕЗДНУ
        if (!(transform.position.x == -0.93f) & !freez_forward)
            transform.position = new Vector3(-0.93f, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// завершение анимации заклинания
    /// </summary>
    void stop_cast()
    {
        anim.SetBool("attack_cast", false);
    }

    /// <summary>
    /// спавн фаербола после отработки анимации
    /// </summary>
    void instantiate_fire()
    {
        Instantiate(cast_fire, inst_point.transform.position, inst_point.transform.rotation);
    }
}
