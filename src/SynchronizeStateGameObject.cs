/*
 * Fades this object's Image, Text and Shadow inversely to _focus: each frame their alpha becomes 1
 * minus _focus's alpha, so a focus alpha of 0.25 gives 0.75. OnEnable records the original alphas,
 * and OnDisable restores them, so the fade lasts only while enabled. Only alpha changes; RGB is
 * kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class SynchronizeStateGameObject : MonoBehaviour {
    [SerializeField] private Image _focus;
    private float lastImage;
    private float lastText;
    private float lastShadow;
    private Image _myImage;
    private Text text;
    private Shadow shadow;
    // Use this for initialization
    void OnEnable ()
    {
        // Any of the three components may be absent; each is handled only when found, and a
        // missing one leaves its saved alpha at 0, unused.
        _myImage = GetComponent<Image>();
        if (_myImage)
        {
            lastImage = _myImage.color.a;
        }

        text = GetComponent<Text>();
        if (text)
        {
            lastText = text.color.a;
        }

        shadow = GetComponent<Shadow>();
        if (shadow)
        {
            lastShadow = shadow.effectColor.a;
        }
    }

    void OnDisable()
    {
        // Color.white is only an initial value; each branch overwrites it from its own component
        // before using it.
        Color color = Color.white;
        if (_myImage)
        {
            color = _myImage.color;
            color.a = lastImage;
            _myImage.color = color;
        }

        if (text)
        {
            color = text.color;
            color.a = lastText;
            text.color = color;
        }

        if (shadow)
        {
            color = shadow.effectColor;
            color.a = lastShadow;
            shadow.effectColor = color;
        }
    }
    // Update is called once per frame
    void Update () {
        Color color = Color.white;
        if (_myImage)
        {
            color = _myImage.color;
            color.a =  1 - _focus.color.a;
            _myImage.color = color;
        }

        if (text)
        {
            color = text.color;
            color.a = 1 - _focus.color.a;
            text.color = color;
        }

        if (shadow)
        {
            color = shadow.effectColor;
            color.a = 1 - _focus.color.a;
            shadow.effectColor = color;
        }
    }
}
