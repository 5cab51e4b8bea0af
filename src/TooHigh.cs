using UnityEngine;

public class TooHigh : MonoBehaviour
{
        public Animator healthAni;
        public Animator staminaAni;
        public Transform player;
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            // Both bools are written every frame, so the bars leave "TooHigh" as soon as the
            // player drops below 1.6.
            if (player.position.y >= 1.6)
            {
                healthAni.SetBool("TooHigh",true);
                staminaAni.SetBool("TooHigh", true);
            }
            else
            {
                healthAni.SetBool("TooHigh",false);
                staminaAni.SetBool("TooHigh",false);
            }
        }
    }
