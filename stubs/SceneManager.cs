// Stands in for Unity's scene loading: LoadScene empties the scene and builds the named scene
// through the builder that the start registered for it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static void LoadScene(string sceneName)
        {
            Engine.Clear();
            builders[sceneName]();
        }
    }
}
