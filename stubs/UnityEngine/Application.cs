// Headless stand-in for the game engine's Application: level loading through SceneRunner, URLs, quit, paths.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        public static int targetFrameRate { get; set; } = -1;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitCalled { get; private set; }

        public static void LoadLevel(string name)
        {
            if (!SceneRunner.HasScene(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
            SceneRunner.pendingLevel = name;
        }

        /// <summary>
        /// OpenURL and Quit only record the call and print a line; nothing opens or exits.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Output?.Invoke("[OpenURL] " + url);
        }
        public static void Quit()
        {
            QuitCalled = true;
            Debug.Output?.Invoke("[Quit]");
        }
    }
}
