/*
 * Watches the player's x position each frame and, once it reaches the sensor while not yet in the
 * forest, runs a timed sequence: overlay animation, teleport and freeze, forest title, then the
 * village sensor is re-armed and the player released. Setting inForest before starting the
 * coroutine keeps the sequence from restarting every frame while it runs.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TeleportForest : MonoBehaviour
{
    public GameObject player;
    public Transform sensor;
    public GameObject anotherSensor;
    public GameObject canvas;
    public Animator overlayAni;
    public bool inForest;

    public TextMeshProUGUI name;
    public TextMeshProUGUI dialogue;
    public TextMeshProUGUI village;
    public TextMeshProUGUI forest;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only x is compared, so crossing the sensor at any height triggers the teleport.
        if (player.transform.position.x >= sensor.position.x && inForest == false)
        {
            overlayAni.SetTrigger("toForest");
            inForest = true;
            StartCoroutine(TeleportDone());
        }
    }
    IEnumerator TeleportDone()
    {
        yield return new WaitForSeconds(0.3f);
        canvas.GetComponent<TitleTrigger>().TriggerTitle();
        player.transform.position = new Vector3(11f, -4.17f, 0);
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        yield return new WaitForSeconds(2.5f);
        canvas.GetComponent<TitleManager>().DisplayUnderTitle();
        yield return new WaitForSeconds(0.8f);
        forest.text = "Forest";
        yield return new WaitForSeconds(2.5f);
        overlayAni.SetTrigger("doneForest");
        // Clears the village sensor's flag so the return trip can fire; this coroutine leaves
        // inForest true.
        anotherSensor.GetComponent<TeleportVillage>().inVillage = false;
        yield return new WaitForSeconds(0.3f);
        forest.text = null;
        name.text = null;
        dialogue.text = null;
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        // Setting None, then FreezeRotation, leaves only rotation frozen, so the player can move
        // again.
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        StopAllCoroutines();
    }

}
