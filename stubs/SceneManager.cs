// A plain stand-in for Unity's scene manager: the host gives it a builder for each scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

/// <summary>Asks for a scene by its build index; the engine loads it before the next frame.</summary>
public static class SceneManager
{
    public static Dictionary<int, Action> scenes = new();
    public static int loading = -1;

    public static void LoadScene(int sceneBuildIndex)
    {
        loading = sceneBuildIndex;
    }
}
