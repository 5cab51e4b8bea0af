/*
 * Every frame, shows the forest or village label based on the flags of the two teleport sensors.
 */
using UnityEngine;
using TMPro;
public class TextChanger : MonoBehaviour
{

    public GameObject sensorVillage;
    public GameObject sensorForest;
    public TextMeshProUGUI village;
    public TextMeshProUGUI forest;
    
    // Update is called once per frame
    void Update()
    {
        // The forest flag is checked first and wins when both flags are true. When neither is
        // true, both labels keep their last state.
        if (sensorForest.GetComponent<TeleportForest>().inForest)
        {
            forest.enabled = true;
            village.enabled = false;
        }
        else if (sensorVillage.GetComponent<TeleportVillage>().inVillage)
        {
            forest.enabled = false;
            village.enabled = true;
        }
    }
}
