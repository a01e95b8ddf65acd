using UnityEngine;
using UnityEngine.SceneManagement;

/* This script is used to attach player to the wither, elevator, and ramp 1 */
public class Attach : MonoBehaviour
{
    public GameObject Player;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Player)
        {
            // Parenting carries the player with the moving object; exit detaches it.
            Player.transform.parent = transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == Player)
        {
            Player.transform.parent = null;
        }
    }
}
