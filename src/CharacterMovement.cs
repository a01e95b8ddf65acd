/*
 * Moves a CharacterController every frame from keyboard input. The flat direction comes from the
 * object's own forward and right axes, and the vertical speed is kept between frames in ySpeed.
 * Update reads the input, moves the controller, then calls handleGravity, so the gravity worked
 * out in one frame is used by the next frame's move.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour
{
    public CharacterController controller;
    public float slowSpeed = 5f;
    public float fastSpeed = 10f;
    private float speed;
    public float turnSmoothTime = 200f;
    private float gravity = -12f;
    private float groundedGravity = -1f;
    public float jumpSpeed;
    private float ySpeed;
    private float gradualGravity;

    void Start()
    {
        gradualGravity = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        //Brings player to a running speed.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            speed = fastSpeed;
        }
        else
        {
            speed = slowSpeed;
        }

        float x = Input.GetAxisRaw("Horizontal");
        float z = Input.GetAxisRaw("Vertical");
        Vector3 direction = new Vector3();
        direction += transform.forward * z;
        direction += transform.right * x;
        // Normalizing stops diagonal input from being faster: x=1 and z=1 give a length of 1
        // instead of about 1.41.
        direction = direction.normalized;

        if (controller.isGrounded && Input.GetButtonDown("Jump"))
        {
            ySpeed = jumpSpeed;
        }
   
        Vector3 moveDirection = new Vector3(0, ySpeed, 0);
        if(direction.magnitude >= 0.1f)
        {
            moveDirection.x = direction.x * speed;
            moveDirection.z = direction.z * speed;
        }
        controller.Move(moveDirection * Time.deltaTime);
        handleGravity();
    }
    // This function handles the gravity when the player jumps.
    private void handleGravity()
    {
        gradualGravity += -2f * Time.deltaTime;
        // While airborne the extra pull drops by 2 per second and stops at -4, so the total pull
        // grows from -12 to -16 over two seconds.
        gradualGravity = Mathf.Clamp(gradualGravity, -4f, 0f);
        if (controller.isGrounded)
        {
            // A small downward speed, rather than zero, keeps the controller pressing into the
            // ground while it is grounded.
            ySpeed = groundedGravity;
            gradualGravity = 0f;
        }
        else
        {
            ySpeed += (gravity + gradualGravity) * Time.deltaTime;
        }

    }
}
