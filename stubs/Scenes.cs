// Stand-in for Unity (UnityEngine.SceneManagement, UnityEngine.XR, and the UnityEngine.Assertions
// namespace a game file names in a using line). Scenes are builders registered with
// Host.RegisterScene.

namespace UnityEngine.SceneManagement
{
    // Each load makes a new scene: as in Unity, a reloaded scene is not equal to the one before.
    public struct Scene
    {
        internal string sceneName;
        internal int handle;

        public string name { get { return sceneName; } }

        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object other) { return other is Scene && ((Scene)other).handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            Scene scene = new Scene();
            scene.sceneName = Host.activeScene;
            scene.handle = Host.sceneLoads;
            return scene;
        }

        // Applied at the start of the next frame (the game waits for the name to change).
        public static void LoadScene(string sceneName)
        {
            if (sceneName == null || !Host.scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Host.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get { return Host.xrEnabled; } set { Host.xrEnabled = value; } }
        public static string loadedDeviceName { get { return Host.xrDevice; } }

        // Takes effect on the next frame, which leaves XR disabled until it is enabled again.
        public static void LoadDeviceByName(string deviceName) { Host.pendingXr = deviceName ?? ""; }
    }
}

namespace UnityEngine.Assertions
{
    internal class AssertionsNamespace { }
}
