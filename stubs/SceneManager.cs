// Stand-in for Unity's scene loading (namespace UnityEngine.SceneManagement). The host registers the
// scenes of its build; a load destroys the loaded scene's objects and builds the new one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static List<(string name, int buildIndex, Action build)> scenes = new List<(string, int, Action)>();
        static Action pending;
        static List<(AsyncOperation operation, Action build)> loads = new List<(AsyncOperation, Action)>();

        // Registers a scene of the build: build creates its objects and wires their fields.
        public static void AddScene(string name, int buildIndex, Action build) => scenes.Add((name, buildIndex, build));

        // The load happens at the end of the frame, as the engine's does.
        public static void LoadScene(int sceneBuildIndex) => pending = scenes.First(s => s.buildIndex == sceneBuildIndex).build;
        public static void LoadScene(string sceneName) => pending = scenes.First(s => s.name == sceneName).build;

        // Progress rises over a few frames; the operation is done once the new scene stands.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            loads.Add((operation, scenes.First(s => s.name == sceneName).build));
            return operation;
        }

        internal static void Step()
        {
            Action build = pending;
            pending = null;
            if (build != null) Load(build);
            foreach (var load in loads.ToList())
            {
                load.operation.progress += 0.25f;
                if (load.operation.progress < 1) continue;
                loads.Remove(load);
                Load(load.build);
                load.operation.isDone = true;
            }
        }

        // Awake and OnEnable wait until all the scene's objects stand, then run in the order created.
        static void Load(Action build)
        {
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null).ToList()) Object.Destroy(go);
            Engine.loading = true;
            try { build(); }
            finally { Engine.loading = false; }
            foreach (GameObject go in GameObject.all.ToList())
                foreach (Component c in go.components.ToList())
                    if (go.activeInHierarchy && !c.awoken) Engine.Wake(c);
        }
    }
}
