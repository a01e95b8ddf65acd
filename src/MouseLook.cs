using UnityEngine;
using UnityEngine.EventSystems;

/* The mouse look function is the ability to use mouse to look around the screen. */
public class MouseLook : MonoBehaviour
{
    //Height of the mouse sensitivity.
    public float mouseSensitivity = 150f;
    public Transform playerBody;

    private float xRotation = 0f;

    // Start is called before the first frame update
    void Start()
    {
        /*This locks the mouse in the game */
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        // Replaces any playerBody set in the Inspector with the object named Player.
        playerBody = GameObject.Find("Player").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Function for the mouse control
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        // Subtracting makes moving the mouse up tilt the view upward.
        xRotation -= mouseY;
        // Limits the view to 70 degrees up and 50 degrees down.
        xRotation = Mathf.Clamp(xRotation, -70f, 50f);
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        // Yaw turns the whole body, while pitch turns only this camera.
        playerBody.Rotate(Vector3.up * mouseX);
    }
}
