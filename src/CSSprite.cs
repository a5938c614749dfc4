/*
 * Shows a texture on this object's mesh and scales the object so that 100 pixels make one world
 * unit.
 */
using UnityEngine;

public class CSSprite : MonoBehaviour
{
    public void FeedTexture(Texture2D texture)
    {
        GetComponent<MeshRenderer>().material.mainTexture = texture;
        // For example, a 256x128 texture gives a scale of (2.56, 1.28, 1); z always stays 1.
        transform.localScale = texture.width / 100f * Vector3.right + texture.height / 100f * Vector3.up + Vector3.forward;
    }
}
