// Stand-in for UnityEngine.SceneManagement and AsyncOperation. A load asks the host's scene builder
// for the scene's objects at the end of the frame. An asynchronous load climbs 0.1 a frame to 0.9;
// it finishes once allowSceneActivation is true.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal SceneManagement.LoadSceneMode mode;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string activeScene = string.Empty;
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        /// <summary>The host's builder: it creates the objects that the named scene holds.</summary>
        public static Action<string> builder;

        /// <summary>Called after a scene has been built; the host uses it to report the change.</summary>
        public static Action<string> loaded;

        internal static void Reset()
        {
            activeScene = string.Empty;
            loading.Clear();
        }

        public static Scene GetActiveScene() { return new Scene { name = activeScene }; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            loading.Add(new AsyncOperation { sceneName = sceneName, mode = mode, progress = 0.9f });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName, mode = mode };
            loading.Add(op);
            return op;
        }

        /// <summary>Opens a scene at once, replacing the others: the host's own start.</summary>
        public static void Open(string sceneName) { Build(sceneName, LoadSceneMode.Single); }

        static void Build(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                Runtime.UnloadScene();
                activeScene = sceneName;
            }
            Runtime.BuildScene(() => builder?.Invoke(sceneName));
            loaded?.Invoke(sceneName);
        }

        internal static void EndOfFrame()
        {
            foreach (AsyncOperation op in loading.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.1f);
                    continue;
                }
                if (!op.allowSceneActivation) continue;
                loading.Remove(op);
                op.progress = 1f;
                op.isDone = true;
                Build(op.sceneName, op.mode);
                if (op.mode == LoadSceneMode.Single) loading.Clear();
            }
        }
    }
}
