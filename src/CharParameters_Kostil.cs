using UnityEngine;

/// <summary>
/// The player's money, kept in PlayerPrefs as the cars bought are.
/// </summary>
public class CharParameters_Kostil : MonoBehaviour
{
    const string MoneyKey = "Money";

    public static CharParameters_Kostil inst;

    public int Money
    {
        get { return PlayerPrefs.GetInt(MoneyKey); }
        set
        {
            PlayerPrefs.SetInt(MoneyKey, value);
            PlayerPrefs.Save();
        }
    }

    void Awake()
    {
        inst = this;
    }
}
