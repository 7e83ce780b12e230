/*
 * Holds audio volumes, quality level, resolution index and window mode, and copies them to and
 * from PlayerPrefs under fixed string keys. Loading falls back, per missing key, to full volume,
 * the engine's current quality level, the resolution entry matching the current screen, and
 * FullScreenWindow.
 */
using System;
using UnityEngine;

/// <summary>Класс настроек</summary>
[Serializable]
public class GameSettings
{
    /// <summary>
    /// Saved values are found by these strings, so renaming one makes its stored value unreadable
    /// and load returns the default.
    /// </summary>
    public const string KeyMasterVolume    = "MasterVolume";
    public const string KeyMusicVolume     = "MusicVolume";
    public const string KeySfxVolume       = "SfxVolume";
    public const string KeyQualityLevel    = "QualityLevel";
    public const string KeyResolutionIndex = "ResolutionIndex";
    public const string KeyFullScreenMode  = "FullScreenMode";

    public float masterVolume = 1f;
    public float musicVolume = 1f;
    public float sfxVolume = 1f;

    // Индекс уровня графики из QualitySettings
    public int qualityLevel = 2;

    // индекс из Screen.resolutions; -1 ТО как дефолтный
    public int resolutionIndex = -1;

    public FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;

    public void LoadFromPlayerPrefs()
    {
        masterVolume   = PlayerPrefs.GetFloat(KeyMasterVolume, 1f);         //  громкость. 0 = тишина, 1 = максимум
        musicVolume    = PlayerPrefs.GetFloat(KeyMusicVolume, 1f);          // громкость музыки
        sfxVolume      = PlayerPrefs.GetFloat(KeySfxVolume, 1f);            // звуковышка
        qualityLevel   = PlayerPrefs.GetInt(KeyQualityLevel, QualitySettings.GetQualityLevel()); // сделан по совету, как по мне это бесполезный конфиг для сборки
        // GetDefaultResolutionIndex runs on every load, even when a saved index exists, because
        // the argument is evaluated before GetInt.
        resolutionIndex = PlayerPrefs.GetInt(KeyResolutionIndex, GetDefaultResolutionIndex());
        // Stored as the enum's integer value, so save and load must use the same cast.
        fullScreenMode  = (FullScreenMode)PlayerPrefs.GetInt(KeyFullScreenMode, (int)FullScreenMode.FullScreenWindow);
    }

    public void SaveToPlayerPrefs()
    {
        PlayerPrefs.SetFloat(KeyMasterVolume, masterVolume);
        PlayerPrefs.SetFloat(KeyMusicVolume,  musicVolume);
        PlayerPrefs.SetFloat(KeySfxVolume,    sfxVolume);

        PlayerPrefs.SetInt(KeyQualityLevel,   qualityLevel);
        PlayerPrefs.SetInt(KeyResolutionIndex, resolutionIndex);
        PlayerPrefs.SetInt(KeyFullScreenMode,  (int)fullScreenMode);

        // Flushes all six keys to storage at once.
        PlayerPrefs.Save();
    }

    // Индекс разрешения по умолчанию
    private static int GetDefaultResolutionIndex()
    {
        var resolutions = Screen.resolutions;
        
        // Список разрешений пуст
        if (resolutions.Length == 0)
            return 0;

        var current = Screen.currentResolution;
        
        // Ищу текущее разрешение в Screen.resolutions
        for (int i = 0; i < resolutions.Length; i++)
        {
            var r = resolutions[i];
            // Only width and height are compared, so the first size match wins. If entries 5 and 6
            // are both 1920x1080 at different refresh rates, 5 is returned.
            if (r.width == current.width && r.height == current.height)
                return i;
        }
        
        // Иначе последнее разрешение в списке
        return resolutions.Length - 1;
    }
}
