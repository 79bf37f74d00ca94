// Stand-in for UnityEngine.SceneManagement: the host registers a builder per scene name; loading happens at
// the start of the next frame, destroys what is not kept, builds the scene and prints its name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        static string pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }
        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            var name = pending;
            pending = null;
            foreach (var go in Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToList())
                Engine.DestroyTree(go);
            active = new Scene { name = name };
            Console.WriteLine("scene: " + name);
            if (builders.TryGetValue(name, out var build)) Engine.Run(build);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
