using UnityEngine;

public class CSSprite : MonoBehaviour
{
    public void FeedTexture(Texture2D text)
    {
        GetComponent<MeshRenderer>().material.mainTexture = text;
        // Sizes the quad at 100 pixels per unit, so a 256x128 texture gives 2.56 by 1.28.
        transform.localScale = text.width / 100f * Vector3.right + text.height / 100f * Vector3.up + Vector3.forward;
    }
}
