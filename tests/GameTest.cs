using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new play session on a fresh device: no saved file, no PlayerPrefs.
/// </summary>
public abstract class GameTest
{
    protected CityScene scene;

    protected GameTest()
    {
        EngineLoop.Reset(typeof(SaveSystem).Assembly);
        PlayerPrefs.DeleteAll();
        foreach (var file in Directory.GetFiles(Application.persistentDataPath)) File.Delete(file);
        scene = new CityScene();
    }

    /// <summary>
    /// Quits and starts the game again: the session is reset, the saved file and PlayerPrefs stay.
    /// </summary>
    protected void Restart()
    {
        EngineLoop.Reset(typeof(SaveSystem).Assembly);
        scene = new CityScene();
    }
}
