/// <summary>
/// What fire burns. Fire spreads onto those whose FireResistance is 0.
/// </summary>
public interface IFire
{
    float FireResistance { get; }

    void DealFireDamage(float damage);
}
