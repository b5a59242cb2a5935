/*
 * Caches sound, spec, notification and screen settings in static fields backed by AHPlayerPrefs.
 * Each property loads the stored values on first use. A setter changes state only when the new
 * value differs, then marks the settings dirty, and with saveImmediately true that saves every key
 * at once. The sound toggles also reapply the mute state of the bgm and sfx groups.
 */
using UnityEngine;

public static class GameSettings
{
    public static bool saveImmediately = true;

    public static bool adfrescaInit;

    private static bool _highSpec;

    private static bool _sfxOn = true;
    private static bool _bgmOn = true;
    private static bool _pushNotifications = true;

    private static int _screenStep = 1;

    /// <summary>
    /// loaded guards the one-time Load; dirtied is true only between a change and the next Save.
    /// </summary>
    private static bool loaded;
    private static bool dirtied;

    public static bool HighSpec
    {
        get
        {
            LoadIfRequired();
            return _highSpec;
        }
        set
        {
            LoadIfRequired();
            if (value != _highSpec)
            {
                _highSpec = value;
                SetDirty();
            }
        }
    }

    public static bool SfxOn
    {
        get
        {
            LoadIfRequired();
            return _sfxOn;
        }
        set
        {
            LoadIfRequired();
            if (value != _sfxOn)
            {
                _sfxOn = value;
                SetDirty();
                ApplySettings();
                // ApplySettings has just enabled the group, so the click cue plays only when sound
                // has just been turned on.
                if (_sfxOn)
                    CCSound.Play("ui_click");
            }
        }
    }

    public static bool BgmOn
    {
        get
        {
            LoadIfRequired();
            return _bgmOn;
        }
        set
        {
            LoadIfRequired();
            if (value != _bgmOn)
            {
                _bgmOn = value;
                SetDirty();
                ApplySettings();
                if (_bgmOn)
                    CCSound.Play("bgm_lobby");
            }
        }
    }

    public static bool PushNotifications
    {
        get
        {
            LoadIfRequired();
            return _pushNotifications;
        }
        set
        {
            LoadIfRequired();
            if (value != _pushNotifications)
            {
                _pushNotifications = value;
                SetDirty();
            }
        }
    }

    public static int ScreenStep
    {
        get
        {
            LoadIfRequired();
            return _screenStep;
        }
        set
        {
            LoadIfRequired();
            if (value != _screenStep)
            {
                _screenStep = value;
                SetDirty();
            }
        }
    }

    public static void LoadIfRequired()
    {
        if (!loaded)
            Load();
    }

    /// <summary>
    /// Reads every key and uses the defaults for missing ones, with high spec following DeviceInfo.
    /// dirtied is cleared because the fields now match storage, and the sound state is applied.
    /// </summary>
    public static void Load()
    {
        _highSpec = GetBool("GameSettings.HighSpec", DeviceInfo.highSpecByDefault);
        _sfxOn = GetBool("GameSettings.SfxOn", true);
        _bgmOn = GetBool("GameSettings.BgmOn", true);
        _pushNotifications = GetBool("GameSettings.PushNotifications", true);

        _screenStep = GetInt("GameSettings.ScreenStep", 1);
        loaded = true;
        dirtied = false;

        ApplySettings();
    }

    public static void SaveIfModified()
    {
        if (dirtied)
            Save();
    }

    /// <summary>
    /// Writes all five keys, not only the changed ones, then flushes AHPlayerPrefs.
    /// </summary>
    public static void Save()
    {
        SetBool("GameSettings.HighSpec", _highSpec);
        SetBool("GameSettings.SfxOn", _sfxOn);
        SetBool("GameSettings.BgmOn", _bgmOn);
        SetBool("GameSettings.PushNotifications", _pushNotifications);
        SetInt("GameSettings.ScreenStep", _screenStep);
        AHPlayerPrefs.Save();
        dirtied = false;
    }

    public static void ApplySettings()
    {
        CCSound.SetGroupDisabled("bgm", !_bgmOn);
        CCSound.SetGroupDisabled("sfx", !_sfxOn);
    }

    public static void SetDirty()
    {
        SetDirty(true);
    }

    /// <summary>
    /// With saveImmediately set, SetDirty(true) saves at once and SetDirty(false) writes nothing.
    /// </summary>
    public static void SetDirty(bool flag)
    {
        dirtied = flag;

        if (saveImmediately)
            SaveIfModified();
    }

    /// <summary>
    /// Booleans are stored as 1 or 0, and any nonzero stored value reads as true.
    /// </summary>
    private static bool GetBool(string key, bool defaultValue)
    {
        return AHPlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    private static void SetBool(string key, bool value)
    {
        AHPlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    private static int GetInt(string key, int defaultValue)
    {
        return AHPlayerPrefs.GetInt(key, defaultValue);
    }

    private static void SetInt(string key, int value)
    {
        AHPlayerPrefs.SetInt(key, value);
    }
}
