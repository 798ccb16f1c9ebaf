/*
 * Holds a target's hit points; each Damage call subtracts from them with no floor at zero.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public float points;

    public void Damage(float damage)
    {
        points -= damage;
    }
}
