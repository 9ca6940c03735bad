/*
 * On-screen prompt that shows a localized text and hides itself after _time seconds. It counts
 * unscaled time, so it still expires while the game is frozen at timeScale 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageOnScene : MonoBehaviour
{
    float _lastTime;

    [SerializeField]
    string _idText = "Горит здание! Отправляйся к пожару!";

    [SerializeField]
    float _time = 7;

    void OnEnable()
    {
        _lastTime = 0;

        var text = GetComponentInChildren<Text>();
        text.text = XLocalization.Get(_idText);
    }

    void Update()
    {
        _lastTime += Time.unscaledDeltaTime;

        if (_lastTime >= _time)
        {
            _lastTime = 0;
            gameObject.SetActive(false);
        }
    }
}
