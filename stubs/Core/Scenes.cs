// Stand-in for UnityEngine.SceneManagement: scenes are built in code by the host, which registers a builder per scene name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get { return name != null; } }
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<string, AsyncOperation>> s_Pending = new List<KeyValuePair<string, AsyncOperation>>();
        static Scene s_Active;

        /// <summary>Stand-in: the host registers each scene's builder in build-index order.</summary>
        public static void RegisterScene(string name, Action build)
        {
            s_Scenes.RemoveAll(s => s.Key == name);
            s_Scenes.Add(new KeyValuePair<string, Action>(name, build));
        }
        internal static void Reset() { s_Pending.Clear(); s_Active = default(Scene); }

        /// <summary>
        /// Before any scene has been loaded, this returns a default Scene with a null name and
        /// buildIndex 0, so isLoaded is false. In Unity there is always an active scene while
        /// playing.
        /// </summary>
        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(s_Scenes[sceneBuildIndex].Key); }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(s_Scenes[sceneBuildIndex].Key); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (s_Scenes.FindIndex(s => s.Key == sceneName) < 0) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            var op = new AsyncOperation();
            s_Pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        /// <summary>Loads a scene now: destroys the current scene's objects (but DontDestroyOnLoad ones) and builds the named one.</summary>
        public static void LoadNow(string sceneName)
        {
            int index = s_Scenes.FindIndex(s => s.Key == sceneName);
            Runtime.UnloadScene();
            s_Active = new Scene { name = sceneName, buildIndex = index };
            Runtime.BuildScene(s_Scenes[index].Value);
        }

        internal static void ProcessPending()
        {
            while (s_Pending.Count > 0)
            {
                var next = s_Pending[0];
                if (!next.Value.allowSceneActivation) return;
                s_Pending.RemoveAt(0);
                LoadNow(next.Key);
                next.Value.Complete();
            }
        }
    }
}
