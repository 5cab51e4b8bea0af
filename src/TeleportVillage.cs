/*
 * Returns the player from the forest to the village. Update waits until the player is at or left
 * of the sensor while inVillage is false. It then sets the flag so the transfer runs once, and
 * starts TeleportDone. The coroutine shows the title and subtitle, moves the player, and then
 * re-arms the forest teleport.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TeleportVillage : MonoBehaviour
{

    public bool inVillage = true;
    public GameObject player;
    public Transform sensor;
    public GameObject anotherSensor;
    public GameObject canvas;
    public Animator overlayAni;

    public TextMeshProUGUI name;
    public TextMeshProUGUI dialogue;
    public TextMeshProUGUI village;
    public TextMeshProUGUI forest;

    
    private void Start()
    {
        
    }

    private void Update()
    {
        // Setting inVillage before the coroutine starts keeps later frames from starting a second
        // teleport.
        if (player.transform.position.x <= sensor.position.x && inVillage == false)
        {
            overlayAni.SetTrigger("toVillage");  
            inVillage = true;
            StartCoroutine(TeleportDone());
        }
    }
    
    // coroutine
    
    private IEnumerator TeleportDone()
    { 
                        
        // The short wait gives the overlay time to cover the screen before the player is moved.
        // The whole sequence takes 0.3 + 2.5 + 0.8 + 2.5 + 0.3 = 6.4 seconds.
        yield return new WaitForSeconds(0.3f);
        canvas.GetComponent<TitleTrigger>().TriggerTitle();
        player.transform.position = new Vector3(-20f, -4.17f, 0f);
        // Freezing Y while the titles show keeps the player from falling or jumping during the
        // transition.
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionY;
        yield return new WaitForSeconds(2.5f);
        // DisplayUnderTitle stops all coroutines on the title manager, so the 2.5-second wait
        // leaves time for the title to finish typing first.
        canvas.GetComponent<TitleManager>().DisplayUnderTitle();
        yield return new WaitForSeconds(0.8f);
        village.text = "Village";
        yield return new WaitForSeconds(2.5f);
        overlayAni.SetTrigger("doneVillage");
        // Clearing inForest on the other sensor lets its teleport back to the forest fire again.
        anotherSensor.GetComponent<TeleportForest>().inForest = false;
        yield return new WaitForSeconds(0.3f);
        village.text = null;
        name.text = null;
        dialogue.text = null;
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        // The player ends up with only rotation frozen, so normal movement comes back.
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        
        
        StopAllCoroutines();
        
    }
}
