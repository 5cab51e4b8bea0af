/*
 * Methods for animation events on the logo. Two of them set the ground and sword movement
 * triggers, and the third plays the "Sword" sound through the AudioManager.
 */
using UnityEngine;

public class WholeLogo : MonoBehaviour
{
    public Animator groundAni;
    public Animator swordAni;

    public void TriggerGround()
    {
        groundAni.SetTrigger("isGroundMoving");
    }

    public void TriggerSword()
    {
        swordAni.SetTrigger("isSwordMoving");
    }

    public void SwordSound()
    {
        FindObjectOfType<AudioManager>().Play("Sword");
    }
}
