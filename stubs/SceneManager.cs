// Stand-in for the game engine's scene loading (UnityEngine.SceneManagement). The engine would read
// the scene from its build; here the host registers a builder that makes the scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Builds the named scene; set by the host.</summary>
        public static Action<string> sceneBuilder;

        /// <summary>Drops every object, then builds the scene named by the path's last part.</summary>
        public static void LoadScene(string sceneName)
        {
            GameObject.scene.Clear();
            sceneBuilder?.Invoke(sceneName.Substring(sceneName.LastIndexOf('/') + 1));
        }
    }
}
