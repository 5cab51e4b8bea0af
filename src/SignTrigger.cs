/*
 * Starts the sign text by passing this dialogue to the first SignManager found.
 */
using UnityEngine;

public class SignTrigger : MonoBehaviour
{
    public Dialogue dialogue;

    public void TriggerDialogue()
    {
        FindObjectOfType<SignManager>().StartDialogue(dialogue);
    }
    
}
