/*
 * Shows frames per second taken from the last unscaled frame time, refreshed once every
 * _hudRefreshRate seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    [SerializeField]
    private Text _fpsText;
    [SerializeField]
    private float _hudRefreshRate = 0.5f;

    private float _timer;

    private void Update()
    {
        if (Time.unscaledTime > _timer)
        {
            // Truncated, so a 0.016 second frame gives 62.
            int fps = (int)(1f / Time.unscaledDeltaTime);
            _fpsText.text = "FPS: " + fps;
            _timer = Time.unscaledTime + _hudRefreshRate;
        }
    }
}
