using UnityEngine;

/// <summary>
/// Keeps the game's car flags in PlayerPrefs.
/// </summary>
public static class SecureSaveGameManager
{
    public static void saveHasCar2(bool hasCar, bool saveNow)
    {
        SaveFlag("hasCar2", hasCar, saveNow);
    }

    public static void saveHasCar3(bool hasCar, bool saveNow)
    {
        SaveFlag("hasCar3", hasCar, saveNow);
    }

    public static void saveHasCar4(bool hasCar, bool saveNow)
    {
        SaveFlag("hasCar4", hasCar, saveNow);
    }

    // saveNow writes PlayerPrefs out at once instead of when the game quits.
    private static void SaveFlag(string key, bool value, bool saveNow)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        if (saveNow)
        {
            PlayerPrefs.Save();
        }
    }
}
