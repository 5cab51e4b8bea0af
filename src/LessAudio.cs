/*
 * Handles the audio and fade around a scene exit. It fades out the camp fire sound, sets the first
 * AudioSource found back to a fixed volume, and starts the fade animation.
 */
using UnityEngine;

public class LessAudio : MonoBehaviour
{
    public bool isLess;
    private bool isFading;
    private bool once;
    public Animator fadeOutAni;

    // Update is called once per frame
    public void Update()
    {
       

        // The once flag lets Escape start the fade only a single time. NextScene has no such
        // guard.
        if(Input.GetKeyDown(KeyCode.Escape) && once == false)
        {
            once = true;
            fadeOutAni.GetComponent<Animator>().SetTrigger("Fading");
            isFading = true;
            
            

        }
    }

    public void StartLessAudio()
    {
        // Fades the "CampFire" sound out over 4.5 seconds through the AudioManager.
        FindObjectOfType<AudioManager>().FadeOut("CampFire", 4.5f);
    }

    public void StopLessAudio()
    {
        isLess = false;
        FindObjectOfType<AudioSource>().volume = 0.6f;
    }

    public void NextScene()
    {
        fadeOutAni.GetComponent<Animator>().SetTrigger("Fading");
    }


}
