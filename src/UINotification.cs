using System;
using UnityEngine;
using UnityEngine.UI;

public enum UINotificationParameters
{
    TopSmall
}

/// <summary>
/// The scene's notification panel. A notification shows for its seconds, then hides.
/// </summary>
public class UINotification : MonoBehaviour
{
    static UINotification _instance;

    [SerializeField]
    GameObject _panel;
    [SerializeField]
    Text _text;
    [SerializeField]
    Image _icon;

    float _timeLeft;
    bool _unscaledTime;
    Action _onHide;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Shows the text, and the icon when one is given; unscaledTime counts the seconds while the
    /// game is paused too, and onHide is called once the notification hides.
    /// </summary>
    public static void ShowNotification(Sprite icon, string text, float seconds, bool unscaledTime, Action onHide, UINotificationParameters parameters)
    {
        _instance._text.text = text;
        _instance._icon.sprite = icon;
        _instance._icon.enabled = icon;
        _instance._timeLeft = seconds;
        _instance._unscaledTime = unscaledTime;
        _instance._onHide = onHide;
        _instance._panel.SetActive(true);
    }

    void Update()
    {
        if (!_panel.activeSelf)
            return;
        _timeLeft -= _unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (_timeLeft > 0)
            return;
        _panel.SetActive(false);
        if (_onHide != null)
            _onHide();
    }
}
