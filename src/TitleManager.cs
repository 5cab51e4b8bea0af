/*
 * Types a title and then subtitle lines onto the screen. StartTitle types the dialogue name and
 * queues its sentences. Each call to DisplayUnderTitle types the next queued sentence under the
 * title. Start creates the queue and starts the "CampFire" audio, so titles can only be started
 * after Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TitleManager : MonoBehaviour
{
    public TextMeshProUGUI titleText;
    public TextMeshProUGUI underTitleText;

    private Queue<string> sentences;

    void Start()
    {
        sentences = new Queue<string>();
        FindObjectOfType<AudioManager>().Play("CampFire");

    }


    public void StartTitle(Dialogue dialogue)
    {
        // show text in UI
        StartCoroutine(TypeTitle(dialogue.name));
        sentences.Clear();

        // write all dialogue lines in queue
        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }
    }

    public void DisplayUnderTitle()
    {
        // stop if no sentence to display
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        // This also stops a title that is still typing. At 0.1 seconds per letter, a ten-letter
        // title needs 1 second to finish.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }
    
    // coroutine
    
    IEnumerator TypeTitle(string title)
    {
        titleText.text = "";
        foreach (char letter in title.ToCharArray())
        {
            titleText.text += letter;
            // One letter per 0.1 seconds of scaled time, so a ten-letter title takes about one
            // second.
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator TypeSentence(string sentence)
    {
        underTitleText.text = "";
        foreach (char letter in sentence.ToCharArray())
        {
            underTitleText.text += letter;
            // Subtitle letters are four times faster than the title. A 40-character sentence takes
            // about one second.
            yield return new WaitForSeconds(0.025f);   
        }
    }

    private void EndDialogue()
    {
                Debug.Log("End of all sentences");
    }
}
