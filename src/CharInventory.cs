/// <summary>
/// The player's inventory: the weapons and bullets of Inventory, and the items from the shop.
/// </summary>
public class CharInventory : Inventory
{
    public int AidKit;
    public int EnergyDrink;
}
