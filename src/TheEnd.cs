/*
 * Plays the ending sequence. It fades out the cave audio and fades the screen in, shows the title
 * and subtitle, fades out, and loads "TransferScene".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

public class TheEnd : MonoBehaviour
{

    public Animator ani;
    public GameObject canvas;

    public void End()
    {
        // The coroutine is started before the fade-in trigger is set, but its first wait means
        // nothing else runs in this frame.
        FindObjectOfType<AudioManager>().FadeOut("Cave", .5f);
        StartCoroutine(TheLastOne());
        ani.SetTrigger("FadeIn");
    }
    
    //coroutine

    private IEnumerator TheLastOne()
    {
        // The delays add up to 0.75 + 2.5 + 1 + 1.75 = 6 seconds before the scene loads.
        yield return new WaitForSeconds(0.75f);
        canvas.GetComponent<TitleTrigger>().TriggerTitle();
        yield return new WaitForSeconds(2.5f);
        canvas.GetComponent<TitleManager>().DisplayUnderTitle();
        
        yield return new WaitForSeconds(1f);
        ani.SetTrigger("FadeOut");
        yield return new WaitForSeconds(1.75f);
        SceneManager.LoadScene("TransferScene");   
        StopAllCoroutines();
        
    }
}
