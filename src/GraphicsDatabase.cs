/*
 * Resolves a graphic name to a GameObject, texture or sprite, caching each result so a file is
 * read once. GetGraphics prefers objects listed in graphicObjects and otherwise builds one from an
 * image on disk under Core.DataPath/Graphics. GetSprite and GetImageFromDrive both go through
 * GetTexture, which reads the file with LoadPNG.
 */
using UnityEngine;
using System.Collections.Generic;

public class GraphicsDatabase : MonoBehaviour
{
    public List<GameObject> graphicObjects;
    public Material defaultMaterial;

    public GameObject GRPrefab;
    public Dictionary<string, Texture2D> TextureBase = new Dictionary<string, Texture2D>();
    public Dictionary<string, Sprite> SpriteBase = new Dictionary<string, Sprite>();
    public Dictionary<string, GameObject> ObjBase = new Dictionary<string, GameObject>();

    public GameObject GetGraphics(string ID, int SortingLayer = SpriteType.Decoration)
    {
        foreach (var graphicObject in graphicObjects)
        {
            if (graphicObject.name == ID)
                return graphicObject;
        }
        return GetImageFromDrive(ID, SortingLayer);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The first request for a path instantiates GRPrefab at (0, 1000, 1000), gives it the texture
    /// and caches it; later requests return that same instance, so all callers share one object per
    /// path.
    /// </summary>
    public GameObject GetImageFromDrive(string path, int SortingLayer = SpriteType.Decoration)
    {
        GameObject result = null;
        if (!ObjBase.ContainsKey(path))
        {
            result = Instantiate(GRPrefab);
            result.transform.position = Vector3.forward * 1000 + Vector3.up * 1000;
            result.GetComponent<CSSprite>().FeedTexture(GetTexture(path));
            ObjBase.Add(path, result);
        }
        else
        {
            result = ObjBase[path];
        }
        return result;
    }

    public Texture2D GetTexture(string path)
    {
        path = Core.DataPath + "/Graphics/" + path;
        Texture2D texture;
        if (!TextureBase.ContainsKey(path))
        {
            texture = LoadPNG(path);
            // A missing file falls back to the sprite texture of the first graphicObjects entry.
            // That fallback is cached under the path too, so an image added to disk later is not
            // picked up while the entry stays in TextureBase.
            if (texture == null)
                texture = graphicObjects[0].GetComponent<SpriteRenderer>().sprite.texture;
            TextureBase.Add(path, texture);
        }
        else
            texture = TextureBase[path];
        return texture;
    }

    public Sprite GetSprite(string path)
    {
        Texture2D texture = GetTexture(path);
        // SpriteBase is keyed by the path as given, while TextureBase is keyed by the full path
        // built in GetTexture.
        if (!SpriteBase.ContainsKey(path))
        {
            Sprite spriteToAdd = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));
            SpriteBase.Add(path, spriteToAdd);
        }
        return SpriteBase[path];
    }

    /// <summary>
    /// Returns null when the file does not exist, which GetTexture uses to choose its fallback.
    /// </summary>
    public static Texture2D LoadPNG(string filePath)
    {

        Texture2D tex = null;
        if (System.IO.File.Exists(filePath))
        {
            byte[] fileData = System.IO.File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
        }

        return tex;
    }
}
