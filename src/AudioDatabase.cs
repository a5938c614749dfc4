/*
 * Caches audio clips by file path, loading them from disk asynchronously through UnityWebRequest
 * coroutines. At Start, every file in the Audio folder under Core.DataPath is queued for loading.
 * Callers use GetClip with the same full path string that became the key. Because loading finishes
 * on a later frame, a clip is only returned once a previous request for that path has completed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

[System.Serializable]
public class AudioDatabase : MonoBehaviour
{
   
    private static AudioDatabase instance;
    [SerializeField]
    public Dictionary<string, AudioClip> ClipList = new Dictionary<string, AudioClip>();
    public static AudioDatabase Main { get {
            if (instance == null)
            {
                instance = GameObject.FindAnyObjectByType<AudioDatabase>();
            }
            return instance; } }

    // Start is called before the first frame update

    void Start()
    {
        GetAll();
    }

    public void GetAll()
    {
        foreach (string file in System.IO.Directory.GetFiles(Core.DataPath + "/Audio/"))
        {
            Debug.Log(file);
            StartCoroutine(LoadFile(file));
        }
    }
    /// <summary>
    /// A cache miss starts a load and returns null right away, so a caller gets the clip only when
    /// it asks again after the coroutine has stored it.
    /// </summary>
    public AudioClip GetClip (string path)
    {
        if (ClipList.ContainsKey(path))
        {
            return ClipList[path];  
        }
        else
        {
            StartCoroutine(LoadFile(path));
            return null;
        }
    }
      private IEnumerator LoadFile(string uri)
      {
          using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip("file://" + uri, AudioType.MPEG))
          {
              yield return www.SendWebRequest();

              if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
              {
              Debug.LogError("Error loading audio: " + www.error);
              }
              else
              {
              AudioClip clip = DownloadHandlerAudioClip.GetContent(www);
               
              ClipList[uri] = clip;
                
              }
          }
      }
  
  

    // Update is called once per frame
    void Update()
    {
        
    }
}
