/*
 * Shows an NPC's lines one at a time with a typewriter effect. StartDialogue replaces the queue
 * and shows the first line. Each later call to DisplayNextSentence shows the next line. When the
 * queue is empty, EndDialogue clears the talk state. The queue is created in Start, so
 * StartDialogue must not run before Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DialogueManager : MonoBehaviour
{
    public GameObject speakBalloon;
    public Rigidbody2D rb;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;

    private Queue<string> sentences;

    void Start()
    {
        sentences = new Queue<string>();
    }


    public void StartDialogue(Dialogue dialogue)
    {
        // show text in UI
        nameText.text = dialogue.name;

        // Clearing drops any lines left over from an unfinished conversation.
        sentences.Clear();

        // write all dialogue lines in queue
        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        // stop if no sentence to display
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        // Stopping the previous typing coroutine keeps two sentences from being appended into the
        // text at the same time.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }
    
    // coroutine
    
    IEnumerator TypeSentence(string sentence)
    {
        dialogueText.text = "";
        // One character is added per frame, so how long typing takes depends on the frame rate.
        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            // indicate end frame, goes to next frame here
            yield return null;
        }
    }

    public void FadeMadeBy()
    {
        nameText.GetComponent<Animator>().enabled = true;
    }

    private void EndDialogue()
    {
        // Each check returns early. If rb is missing, the balloon animator is not touched either.
        if (rb == null)
        {
            return;
        }

        // Resetting isOpen lets the next T press in TriggerOfCharacters start the conversation
        // again.
        rb.GetComponent<TriggerOfCharacters>().isOpen = false;

        if (speakBalloon == null)
        {
            return;
        }

        speakBalloon.GetComponent<Animator>().SetBool("Talking", false);
    }
}
