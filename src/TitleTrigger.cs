/*
 * Starts the title by passing this dialogue to the first TitleManager found.
 */
using UnityEngine;

public class TitleTrigger : MonoBehaviour
{
    public Dialogue dialogue;

    public void TriggerTitle()
    {
        FindObjectOfType<TitleManager>().StartTitle(dialogue);
    }
    
}
