using UnityEngine;
using UnityEngine.SceneManagement;

/* When player enter teh trigger it will load next scene */
public class Finish : MonoBehaviour
{
    public GameObject Player;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Player)
        {
            // Parenting keeps the player moving with this object until the scene load replaces
            // everything.
            Player.transform.parent = transform;
            // Loads by build index, so the scene order in build settings decides the target.
            SceneManager.LoadScene(2);
        }
    }
}
