/*
 * Health starts at 100, and TakeDamage subtracts from it with no lower bound.
 */
using UnityEngine;

public class HeroHealth : MonoBehaviour
{
    public int health = 100;

    public void TakeDamage(int damage)
    {
        health -= damage;
    }
}
