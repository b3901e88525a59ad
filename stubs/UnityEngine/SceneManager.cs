// Stand-in for UnityEngine.SceneManagement.SceneManager and Scene (Unity engine): the host registers how each scene
// is built; LoadScene replaces the scene at the end of the frame (objects under DontDestroyOnLoad stay), and the
// objects made by the build get Awake/OnEnable only once the whole build is done.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Holds only the name; Unity's Scene also carries buildIndex, path and load state.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string active = "";
        internal static string pendingLoad;

        // HOST
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string sceneName) => pendingLoad = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };

        // HOST: unloads the scene and builds the named one now.
        public static void LoadSceneNow(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered.");
                return;
            }
            Engine.UnloadScene();
            active = sceneName;
            Engine.deferDepth++;
            try
            {
                build();
            }
            finally
            {
                Engine.deferDepth--;
            }
            Engine.Flush();
        }

        internal static void Reset()
        {
            scenes.Clear();
            active = "";
            pendingLoad = null;
        }
    }
}
