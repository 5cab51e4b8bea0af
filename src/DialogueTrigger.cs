/*
 * Opens the speech balloon, sets its talking animation, and passes this dialogue to the
 * DialogueManager on the same object.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{

    public GameObject speakBalloon;
    public Dialogue dialogue;

    public void TriggerDialogue()
    {
        speakBalloon.SetActive(true);
        speakBalloon.GetComponent<Animator>().SetBool("Talking", true);
        GetComponent<DialogueManager>().StartDialogue(dialogue);
    }
}
