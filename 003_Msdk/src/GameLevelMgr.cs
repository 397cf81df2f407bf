using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level manager that EldaRaCore.GetLevelMgr() returns: loads a level by name or build index,
/// replacing the current one or added to it, and calls back when it has loaded. LevelIdx starts at
/// 2; the level with no index of its own, 1, is the empty one the screens pass through.
/// </summary>
public class GameLevelMgr
{
    const int EmptyLevelIdx = 1;

    public string loadedLevelName
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    public void LoadTargetLevelAsync(string levelName, OnAdditiveLevelLoaded onLoaded)
    {
        SceneManager.LoadSceneAsync(levelName).completed += (op) => onLoaded(levelName);
    }

    public void LoadTargetLevelAsync(int levelIdx, OnLevelLoaded onLoaded)
    {
        SceneManager.LoadSceneAsync(levelIdx).completed += (op) => onLoaded?.Invoke(levelIdx);
    }

    public void LoadTargetLevelAsync(OnLevelLoaded onLoaded)
    {
        LoadTargetLevelAsync(EmptyLevelIdx, onLoaded);
    }

    public void LoadAdditiveLevelAsync(string levelName, OnAdditiveLevelLoaded onLoaded)
    {
        SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive).completed += (op) => onLoaded(levelName);
    }
}
