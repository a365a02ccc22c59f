using UnityEngine;

public class Turrel_controller : MonoBehaviour
{
    public GameObject bullet_prefab_; //Enemy bullet prefab
    public GameObject soldier_; //player
    public GameObject Inst_poin; //Bullet spawn point position
    public AudioSource fire_sound; //Fire audio source
    public AudioSource destroy_turrel; //Destroy audio source
    public GameObject gun_fire; //the VFX effect
    public GameObject explosion_turret; //the VFX effect

    public float fireRate = 0.7f; //bullet fire speed
    public float nextFire = 0.5f; //next fire speed
    public int turrel_health = 5; //turret health

    bool isFire=true; 
    // Start is called before the first frame update
    public float detectDistanse = 10;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(transform.position, soldier_.transform.position) < detectDistanse & Time.time > nextFire & isFire) //Check the player is in range
        {
            nextFire = Time.time + fireRate;
            Instantiate(bullet_prefab_, Inst_poin.transform.position, Inst_poin.transform.rotation); //spawn bullet
            Instantiate(gun_fire, Inst_poin.transform.position, Inst_poin.transform.rotation); //Instantiate VFX effect
            fire_sound.Play(); //Play audio source
        }

        else if (Time.time > nextFire)
            nextFire = Time.time + fireRate;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "bullet")
        {
            turrel_health = turrel_health - 1;
            Destroy(other.gameObject);
            if (turrel_health == 0)
            {
                isFire = false;
                destroy_turrel.Play();
                Destroy(this.gameObject,1.1f);
                Invoke("destroy_turret", 1.0f);

            }
        }
    }

    public void destroy_turret()
    {

        Instantiate(explosion_turret, transform.position, transform.rotation); //Instantiate VFX effect
    }
}
