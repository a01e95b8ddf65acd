using UnityEngine;

/* This script is for the light trigger function. It is assigned an action for entering and exiting light. */
public class LightTrigger : MonoBehaviour
{
    private string questionNo;
    private bool mouseUnlock;
    private GameObject go;
    private bool notMenu = true;

    // When the character is in any light, the mouse is unlock and notMenu is false.
    void Update()
    {
        // Escape frees the cursor; a later click relocks it only outside a light.
        if (Input.GetKey(KeyCode.Escape))
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            mouseUnlock = true;
        }
        if (Input.GetMouseButtonDown(0) && mouseUnlock == true && notMenu == true)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            mouseUnlock = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Light"))
        {
            // Unlocks the cursor
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            notMenu = false;
            // Find the light and unlock the questions based on the light you enter.
            string lightName = other.name;
            // Drops the first seven characters of the light's name; the rest must name a child of
            // Questions.
            questionNo = lightName.Substring(7);
            // Find returns only active objects, so Questions must be active, or go is null and
            // this throws.
            go = GameObject.Find("Questions");
            go = go.transform.Find(questionNo).gameObject;
            go.SetActive(true);

        }
    }
    // Sends the cursor back to being lock when the player exit the light.
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Light"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            // Uses go from the last entered light; exiting before any entry would throw.
            go.SetActive(false);
            // Lets clicks relock the cursor again.
            notMenu = true;
        }
    }
}
