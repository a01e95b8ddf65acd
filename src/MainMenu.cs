using UnityEngine;
using UnityEngine.SceneManagement;

/* This is the main mene to start the game when the player start the game */
public class MainMenu : MonoBehaviour
{
    
    public void PlayGame()
    {
        // Scene index 1 is the first level in the build order.
        SceneManager.LoadScene(1);
    }

}
