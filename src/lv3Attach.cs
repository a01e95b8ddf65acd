using UnityEngine;
using UnityEngine.SceneManagement;

/* This script is used to attach player to the lv3Elevator in level 3. */
public class lv3Attach : MonoBehaviour
{
    public GameObject Player;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Player)
        {
            // The player rides along while inside the trigger.
            Player.transform.parent = transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == Player)
        {
            // Detaching on exit stops the player from following the elevator after stepping off.
            Player.transform.parent = null;
        }
    }
}
