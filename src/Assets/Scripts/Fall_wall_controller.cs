using UnityEngine;

//The wall that falls down when the soldier enters Trigger_controller's trigger

public class Fall_wall_controller : MonoBehaviour
{
    public Animator anim; //Wall animator
    public AudioSource fall_sound; //For sound effect

    public void fall_down()
    {
        anim.SetTrigger("fall_down"); //Run fall animation
        fall_sound.Play(); //For sound effect
    }
}
