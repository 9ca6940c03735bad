using UnityEngine.Analytics;

/// <summary>
/// The game's analytics events.
/// </summary>
public static class MediatorUnityAnalytics
{
    public static void ClickButton(string buttonName)
    {
        Analytics.CustomEvent(buttonName);
    }

    public static void ShowRewardedVideo()
    {
        Analytics.CustomEvent("ShowRewardedVideo");
    }
}
