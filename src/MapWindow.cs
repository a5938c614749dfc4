/*
 * Pans and zooms the map from input. Each pan step is scaled by orthographicSize/30, so a
 * zoomed-out view moves faster, and zoom changes the size in proportion to itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapWindow : TabMenuWindow
{
    public UIMapContainer Map;

    public override void OnUpdate()
    {
        base.OnUpdate();

    }

    public float maxScale = 1200;
    public float minScale = 30;

    public override void SendInput(Vector2 inp)
    {
        base.SendInput(inp);

        Map.SetPos(Map.GetPos() + inp * Map.RenderCamera.orthographicSize / 30);
    }

    public override void SendScale(Vector2 input)
    {
        base.SendScale(input);

        // With a size of 300 and input.y of 1, the size becomes 310, clamped between minScale and
        // maxScale.
        Map.RenderCamera.orthographicSize = Mathf.Clamp(Map.RenderCamera.orthographicSize + input.y * Map.RenderCamera.orthographicSize / 30, minScale, maxScale);
    }
}
