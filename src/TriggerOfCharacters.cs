/*
 * Handles the T key for talking to a character. Within 2 units of the target point, the first
 * press opens the dialogue and later presses show the next line. DialogueManager clears isOpen
 * when the lines run out, and the next press then starts over.
 */
using UnityEngine;

public class TriggerOfCharacters : MonoBehaviour
{

    public bool isOpen;
    public Transform targetPoint;

    public GameObject character; 

    public Rigidbody2D rb;
    
            // Update is called once per frame
            void Update()
            {
                    if(Input.GetKeyDown(KeyCode.T))
                    {
                        // Distance is measured between the target point and the character object.
                        // The rb field is used only to reach the dialogue components on its
                        // GameObject.
                        if(Vector3.Distance(targetPoint.position, character.transform.position) <= 2f && isOpen == false)
                        {
                            isOpen = true;
                            rb.GetComponent<DialogueTrigger>().TriggerDialogue();
                            
                        }
                        else if (Vector3.Distance(targetPoint.position, character.transform.position) <= 2f && isOpen == true)
                        {
                            rb.GetComponent<DialogueManager>().DisplayNextSentence();

                        }
                        else
                        {
                            // An out-of-range press only logs and leaves isOpen unchanged.
                            Debug.Log("Not in range");
                        }

                    } 
            }
}
