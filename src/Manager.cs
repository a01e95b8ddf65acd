/*
 * Drives level progress from the shared Slot.increment score. Awake finds the scene objects by
 * name, resets their animator flags and starts the first track. Update then checks the score
 * against thresholds every frame. At 2, 11, 17 and 21 points an animation starts and the music
 * moves on to the next track. The flags set1 to set4 make each of these steps run only once, so a
 * track is not restarted every frame. Each object is found by its exact name, so a missing one
 * makes Awake fail.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Manager : MonoBehaviour
{
    private Animator doorAnimator;
    private Animator rampAnimator;
    private Animator elevatorAnimator;
    private Animator move1Animator;
    private Animator move2Animator;
    private Animator move3Animator;

    private AudioSource music1;
    private AudioSource music2;
    private AudioSource music3;
    private AudioSource music4;
    private AudioSource music5;

    private bool set1;
    private bool set2;
    private bool set3;
    private bool set4;
    private void Awake()
    {   /* Add the name of the of the objects in the scene for each scene
         * This is used to animate the opening door, ramps, platform, and longer platform.
         * */
        doorAnimator = GameObject.Find("lv1Door").GetComponent<Animator>();
        doorAnimator.SetBool("OpenDoor", false);

        rampAnimator = GameObject.Find("lv2Platform").GetComponent<Animator>();
        rampAnimator.SetBool("StartRamp", false);

        elevatorAnimator = GameObject.Find("lv3Elevator").GetComponent<Animator>();
        elevatorAnimator.SetBool("StartElevator", false);

        move1Animator = GameObject.Find("plat1").GetComponent<Animator>();
        move1Animator.SetBool("move1", false);

        move2Animator = GameObject.Find("plat2").GetComponent<Animator>();
        move2Animator.SetBool("move2", false);

        move3Animator = GameObject.Find("plat3").GetComponent<Animator>();
        move3Animator.SetBool("move3", false);

        //find the music for each level
        music1 = GameObject.Find("Music1").GetComponent<AudioSource>();
        music1.Play();
        music2 = GameObject.Find("Music2").GetComponent<AudioSource>();
        music3 = GameObject.Find("Music3").GetComponent<AudioSource>();
        music4 = GameObject.Find("Music4").GetComponent<AudioSource>();
        music5 = GameObject.Find("Music5").GetComponent<AudioSource>();

        // This is a bool to allow the only incrementing one time
        set1 = true;
        set2 = true;
        set3 = true;
        set4 = true;
    }

    // The action will occur when the player has got certain amount of points.
    private void Update()
    {
       
        // Slot.increment is static, so correct drops in every Slot add to it. For example, two
        // correct drops open the door and hand the music from music1 to music2.
        if (Slot.increment >= 2 && set1 == true)
        {
            doorAnimator.SetBool("OpenDoor", true);
            music1.Stop();
            music2.Play();
            set1 = false;
        }
        
        if (Slot.increment >= 11 && set2 == true)
        {
            rampAnimator.SetBool("StartRamp", true);
            music2.Stop();
            music3.Play();
            set2 = false;
        }
        
        if (Slot.increment >= 17 && set3 == true)
        {
            elevatorAnimator.SetBool("StartElevator", true);
            music3.Stop();
            music4.Play();
            set3 = false;
        }
        
        // move1 and move2 have no once-flag, so SetBool runs every frame past their thresholds.
        // Setting the same value again leaves the parameter unchanged, and these steps change no
        // music.
        if (Slot.increment >= 18)
        {
            move1Animator.SetBool("move1", true);
        }
        
        if (Slot.increment >= 20)
        {
            move2Animator.SetBool("move2", true);
        }
        // The last threshold also ends the music chain on music5.
        if (Slot.increment >= 21 && set4 == true)
        {
            move3Animator.SetBool("move3", true);
            music4.Stop();
            music5.Play();
            set4 = false;
        }
    }
}
