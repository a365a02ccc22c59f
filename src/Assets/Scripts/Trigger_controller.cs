using UnityEngine;

public class Trigger_controller : MonoBehaviour
{
    GameObject fall_wall; //For sound effect

    void Start()
    {
        fall_wall = GameObject.FindGameObjectWithTag("fall_down_wall"); //For sound effect
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Soldier") //For sound effect
        {
            fall_wall.SendMessage("fall_down"); //For sound effect
        }
    }
}
