/*
 * Forwards a hit to the linked PlayerDamage, adding maxDamage to the incoming amount.
 */
using UnityEngine;

public class HitBox : MonoBehaviour
{
    public float maxDamage;
    public PlayerDamage playerDamage;

    void ApplyDamage(float damage)
    {
        playerDamage.TotalDamage(damage + maxDamage);
    }
}
