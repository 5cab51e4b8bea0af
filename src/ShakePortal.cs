using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MilkShake;

public class ShakePortal : MonoBehaviour
{
    public Transform playerLoc;
    public Transform sensor;
    public GameObject sensorPortal;
    private bool once;

    public Shaker myShaker;
    public ShakePreset shakePreset;

    private ShakeInstance myshakeInstance;

    // Start is called before the first frame update
    private void Start()
    {
        //registered the preset
        myshakeInstance = myShaker.Shake(shakePreset);
        //I stop it because it will start playing
        myshakeInstance.Stop(0);

    }

    // Update is called once per frame
    private void Update()
    {
        // once keeps crossing the sensor from restarting the shake.
        if (playerLoc.position.x >= sensor.position.x && !once)
        {
            once = true;
            // Fades in over 1 s; after 5 s it fades out over 1 s.
            myshakeInstance.Start(1);
            StartCoroutine(StopShake());
        }
    }

    //coroutine

    private IEnumerator StopShake()
    {
        // when finished yield wait 5 seconds and then do stop
        yield return new WaitForSeconds(5);
        myshakeInstance.Stop(1, true);
    }

    public void ToGame()
    {
        sensorPortal.SetActive(true);
    }
}
