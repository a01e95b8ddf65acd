using UnityEngine;
using UnityEngine.SceneManagement;

/* This script is used to attach player to the plaform in level 2 */
public class lv2Attach : MonoBehaviour
{
    public GameObject Player;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Player)
        {
            // While parented, the player follows the platform's animated movement.
            Player.transform.parent = transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == Player)
        {
            // Setting null returns the player to the scene root on leaving.
            Player.transform.parent = null;
        }
    }
}
