using UnityEngine;

/// <summary>
/// An object that shots break: at 0 health it is destroyed.
/// </summary>
public class DestroyableObject : MonoBehaviour
{
    public float health = 100;

    public void TakeDamage(float damage, GameObject attacker)
    {
        health -= damage;
        if (health <= 0)
            Destroy(gameObject);
    }
}
