using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class SignManager : MonoBehaviour
{

    public TextMeshProUGUI nameText;
    public TextMeshProUGUI messageText;
    public Animator ani;
    
    private Queue<string> sentences;
    // Start is called before the first frame update
    void Start()
    {
        sentences = new Queue<string>();
    }

    /// <summary>
    /// Opens the panel and shows the first line at once, with no typing effect.
    /// </summary>
    public void StartDialogue(Dialogue dialogue)
    {
        ani.SetBool("isOpen", true);
        // show text in UI
        nameText.text = dialogue.name;

        // Drops lines left over from a sign that was only partly read.
        sentences.Clear();

        messageText.text = "";
        // write all dialogue lines in queue
        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }
        DisplaySignText();
    }

    /// <summary>
    /// Each call shows one line. The call after the last line closes the panel instead.
    /// </summary>
    public void DisplaySignText()
    {
        // stop if no sentence to display
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }
        //display textline
        string sentence = sentences.Dequeue();
        messageText.text = sentence;
    }
    
    private void EndDialogue()
    {
        ani.SetBool("isOpen", false);
    }
}
