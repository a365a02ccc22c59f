using UnityEngine;
using UnityEngine.UI;
//Monster spawner


public class Spawner : MonoBehaviour
{
    public GameObject nightmare;
    public GameObject spawnPoz_1; //This is a spawn point 
    public GameObject spawnPoz_2; //This is second spawn point
    public float waitTime=1.0f; //Monster spawn speed
    public int numOfspawn=10; //spawn Number of Monsts 
    public GameObject weapon_prefab;
    public AudioSource fonMusic;
    public AudioSource fonMusic2;
    int i;
    GameObject trigger_turrel;
    bool turrel_trigger=true;
   
  
    void Start()
    {
        fonMusic.Play();
        trigger_turrel = GameObject.FindGameObjectWithTag("Destroy_Trigger"); //For sound effect

    }

    void Spawn()
    {
        //Spawn Monsters

        Instantiate(nightmare, spawnPoz_1.transform.position, spawnPoz_1.transform.rotation);  //Spawn first spawn point
        Instantiate(nightmare, spawnPoz_2.transform.position, spawnPoz_2.transform.rotation); //Spawn second spawn point

        if (i<numOfspawn)
        {
            i ++;
            Invoke("Spawn", waitTime);          
        }
    }

    public void set_music(string muson)
    {
        fonMusic.Stop();
        if (muson == "muson_2")
        {
            fonMusic2.Play();

        }
    }

    public void set_spawn_wave(string wave_name)
    {
        if(wave_name== "rhino_room")
        {
            Invoke("Spawn", 3);
        }

    }

    private void Update()
    {
        bool trig = true;
        int num=Soldier_Controller.soldier_weapon;
        Debug.Log(num);
 
        
        if ((trigger_turrel == null) & (turrel_trigger == trig))
        {
            fonMusic2.Stop();
            fonMusic.Play();
            turrel_trigger = false;
        }

    }
  
}
