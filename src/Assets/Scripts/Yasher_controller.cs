/*
 * Drives a melee mob that chases the object tagged Soldier with a NavMeshAgent, strikes it up
 * close, and dies after enough bullet hits. Start caches the soldier and starts two polling
 * coroutines: one steers and sets the walk animation, the other handles attacks. Bullet hits lower
 * life and slow the agent, Update later restores speed and runs the death sequence once, and the x
 * coordinate is held fixed every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//Game walking Mob script


public class Yasher_controller : MonoBehaviour
{
    Transform soldier;
    public NavMeshAgent agent;
    public Animator anim;
    public AudioSource hit_sound; //For sound effect
    public AudioSource hit_sound_Rhino;
    public AudioSource death;//For sound effect
    public float gethitTime = 0.5f; //animation time
    public int lifeofYasher = 10; // Life point
   
    bool die_trig = true;

    float timetohit;
    // Start is called before the first frame update
    void Start()
    {
        soldier = GameObject.FindGameObjectWithTag("Soldier").transform;
        StartCoroutine("soldierDetect");
        StartCoroutine("findPath");

    }

    IEnumerator findPath()
    {
        while (true)
        {
            if (soldier != null)
            {
                // Beyond 12.5 units the agent keeps its last destination, and only the walk
                // animation is cleared.
                if (Vector3.Distance(transform.position, soldier.position) < 12.5f)
                {
                    agent.SetDestination(soldier.position);
                    anim.SetBool("walk", true);
                }

                else
                {
                    anim.SetBool("walk", false);
                }
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                // Unity's null check treats a destroyed soldier as null, so the loop ends once the
                // soldier is gone.
                break;
            }
        }
    }

    IEnumerator soldierDetect()
    {


        while (true)
        {
            if (soldier == null)
            {
                break;
            }



            if (Vector3.Distance(transform.position, soldier.position) < 1.7f)
            {
                Debug.Log("In Cyrcle77!!!");
                anim.SetBool("attack", true);
                agent.speed = 1.5f;
                // Polled every 0.6 s, so a soldier staying within 1.7 units gets a damage message
                // on each check.
                soldier.SendMessage("damage");
            }

            else
            {
                anim.SetBool("attack", false);
            }



            yield return new WaitForSeconds(0.6f);
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "bullet")
        {
            Destroy(other.gameObject);
            agent.speed = 1f;
            anim.SetBool("get_hit", true);
            timetohit = Time.time;
            lifeofYasher = lifeofYasher - 1;
        }
    }
    
    public void damage()
    {
        StopAllCoroutines();
        agent.enabled = false;
        anim.SetTrigger("dead");
        GetComponent<CapsuleCollider>().enabled = false; //fo freezing
        Destroy(gameObject,5);
    }   


    private void Update()
    {


        bool bTrigger = true;



        // Speed returns to 6 once gethitTime passes after the last hit; a hit at 3.0 s with 0.5 s
        // restores it after 3.5 s.
        if (Time.time > timetohit + gethitTime)
        {
            anim.SetBool("get_hit", false);
            agent.speed = 6;
        }

        // die_trig limits damage() to a single call.
        if (lifeofYasher == 0 & die_trig == bTrigger)
        {
            damage();
            die_trig = false;
        }

        // Pins the mob to the x = -0.19 plane every frame.
        if (this.transform.position.x != -0.19f)
        {
            this.transform.position = new Vector3(-0.19f, this.transform.position.y, this.transform.position.z);

        }
    }

}
