/*
 * Moves a mob toward the Soldier_Controller object with a CharacterController instead of a nav
 * agent. Each physics step it turns toward the player by at most turnSpeed degrees per second,
 * walks forward when more than 1.5 units away or plays the attack animation otherwise, then
 * applies a constant downward move as gravity.
 */
using UnityEngine;


public class Yasher_controller_2 : MonoBehaviour
{
    public Animator anim;
    CharacterController _controller;
    Transform _thisTransform; //Transform of Monster 

    Transform _playerTransform; //Transform of Player

    public float moveSpeed = 2f;
    public float turnSpeed = 90f;

    // Start is called before the first frame update
    void Start()
    {
        _controller = GetComponent<CharacterController>();
        _thisTransform = transform;
        Soldier_Controller playerObject = (Soldier_Controller)FindObjectOfType(typeof(Soldier_Controller));
        _playerTransform = playerObject.transform;
    }


    // Update is called once per frame
    void FixedUpdate()
    {
        Vector3 _direction = (_playerTransform.position - _thisTransform.position).normalized;// Vector form monster to player
        float _angle = Vector3.Angle(_thisTransform.forward, _direction);
        float _maxAngleDelta = turnSpeed * Time.deltaTime;



        //For onece turn
        Quaternion _lookRotation =Quaternion.LookRotation(_playerTransform.position - _thisTransform.position);
        if (_maxAngleDelta < _angle)
        {
            // Slerping by maxAngleDelta/angle caps the turn: at 90°/s and a 0.02 s step, a 45° gap
            // gives t = 0.04, a 1.8° turn.
            _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, _lookRotation, _maxAngleDelta / _angle);

        }
        else
        {
            _thisTransform.rotation = _lookRotation;
        }

        if (Vector3.Distance(_playerTransform.position, _thisTransform.position) > 1.5f)
        {
            _controller.Move(_thisTransform.forward * moveSpeed * Time.deltaTime);
            anim.SetBool("walk", true);
            anim.SetBool("attack", false);
        }
        else
        {
            anim.SetBool("attack", true); //Run attack animation
            anim.SetBool("walk", false);
        }


        // Pushes down 10 units per second, and the controller's collision stops it on the ground.
        _controller.Move(Vector3.down * 10.0f * Time.deltaTime); //falling down speed

    }

}
