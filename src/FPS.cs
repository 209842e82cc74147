/*
 * Shows the average frame rate over half-second windows in a gray on-screen label.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{

    const float updateInterval = 0.5f;
    float _accum;
    float _frames;
    float _timeleft;
    string _text = string.Empty;
    GUIStyle _textStyle;

    void Start()
    {
        _timeleft = updateInterval;
    }

    void Update()
    {
        _timeleft -= Time.deltaTime;
        // Adds each frame's instantaneous rate scaled by timeScale. For example, 30 frames at 1/60
        // s each average to 60.
        _accum += Time.timeScale / Time.deltaTime;
        _frames++;

        if ((_timeleft <= 0f))
        {
            _text = "FPS: " + (_accum / _frames).ToString("f2");
            _timeleft = updateInterval;
            _accum = 0f;
            _frames = 0;
        }
    }

    void OnGUI()
    {
        if (_textStyle == null)
        {
            // The style is built lazily inside OnGUI because GUI.skin can only be used during GUI
            // calls.
            _textStyle = new GUIStyle(GUI.skin.label);
            _textStyle.normal.textColor = Color.gray;
        }
        GUI.Label(new Rect(6, 6, 128, 18), _text, _textStyle);
    }
}
