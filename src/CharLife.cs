using UnityEngine;

/// <summary>
/// A character's health, lowered by weapons and by fire.
/// </summary>
public class CharLife : MonoBehaviour, IFire
{
    public float health = 100;

    [SerializeField]
    float _fireResistance;

    public float FireResistance
    {
        get { return _fireResistance; }
    }

    public void TakeDamage(float damage, GameObject attacker)
    {
        health -= damage;
    }

    /// <summary>
    /// spineShootAngle says how the hit bends the spine; it leaves the damage as it is.
    /// </summary>
    public void TakeDamage(float damage, GameObject attacker, float spineShootAngle)
    {
        TakeDamage(damage, attacker);
    }

    public void DealFireDamage(float damage)
    {
        health -= damage;
    }
}
