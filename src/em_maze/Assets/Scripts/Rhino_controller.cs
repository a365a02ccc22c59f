using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rhino_controller : MonoBehaviour {

    private Transform soldier;
    public NavMeshAgent agent;
    public Animator anim;


    public float gethitTime = 0.5f;
    private float timetohit;
    public int lifeofRhino = 10;
    private bool die_trig = true;

    public AudioSource hit_sound;
    public AudioSource hit_sound_Rhino;
    public AudioSource death;
    public GameObject manager_;

    // Use this for initialization
    void Start () {
        soldier = GameObject.FindGameObjectWithTag("Soldier").transform;
        StartCoroutine("soldierDetect");
        StartCoroutine("findPath");
    }
	
    /// <summary>
    /// запуск ожидания до старта навигации по солдату
    /// </summary>
    /// <returns></returns>
	private IEnumerator findPath()
    {
        while (true)
        {
            if (soldier != null)
            {
                if (Vector3.Distance(transform.position, soldier.position) < 12.5f)
                {
                    agent.SetDestination(soldier.position); //старт навигации к нему
                    anim.SetBool("run", true); //запуск анимации бега
                }
                else
                {
                    //если солдат не обнаружин анимация пустая
                    anim.SetBool("run", false);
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

            //если дистанция атаки ближняя, проигрывание удара
            if (Vector3.Distance(transform.position, soldier.position) < 2.6f)
            {
                anim.SetBool("attack", true); //проигрывание анимации
                agent.speed = 1.7f; //торможение носорога при ударе
                soldier.SendMessage("damage", 1); //нанесение урона 

                //фоновые звуки
                hit_sound.Play(); 
            }
            else
            {
                //если солдат далек то удара нет
                anim.SetBool("attack", false);
            }
            yield return new WaitForSeconds(0.6f);//задержка для анимации 
        }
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
            

            //фоновые звуки
            agent.speed = 2.2f;
            hit_sound_Rhino.Play();
            anim.SetBool("get_hit", true); //включение анимации получения удара
            timetohit = Time.time;

            lifeofRhino--; // вычитание жизней
        }
    }

    /// <summary>
    /// убувает монстра
    /// </summary>
    public void Die()
    {
        StopAllCoroutines(); //приостановка всех процессов
        agent.enabled = false; //отключение навигации
        anim.SetTrigger("dead"); //запуск мертвой анимации
        gameObject.GetComponent<CapsuleCollider>().enabled = false; //отключение колайдера ибо монстр уже мертв, никаких повреждений

        //фоновые звуки
        death.Play();
        
        Destroy(gameObject, 5);//уничтожение объекта, после завершения анимации(задержка в 5 секунд)
    }

    // Update is called once per frame
    void Update()
    {
        bool a = true;
        //если прошло 0.5 секунд после попадания
        if (Time.time > timetohit + gethitTime)
        {
            anim.SetBool("get_hit", false); //убираем реакцию
            agent.speed = 6f; //возвращение ходьбы
        }

        //если минимальное кол-во жизней то убей
        if(lifeofRhino == 0 & die_trig == a)
        {
            manager_.SendMessage("set_spawn_wave", "rhino_room");
            Die(); //вызов функции убийства
            die_trig = false;
        }
    }
}
