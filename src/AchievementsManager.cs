/// <summary>
/// Gold earned and spent goes through here to the player's money.
/// </summary>
public static class AchievementsManager
{
    public static void AddGold(int gold)
    {
        CharParameters_Kostil.inst.Money += gold;
    }

    public static void RemoveGold(int gold)
    {
        CharParameters_Kostil.inst.Money -= gold;
    }
}
