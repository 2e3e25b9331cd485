using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's settings on this device, kept as one JSON text in GamePlayerPrefs. Init reads them
/// back, with the defaults below for anything not stored yet; Save writes them. BattleSettings keeps
/// its values in the same data, so they are saved together.
/// </summary>
public class GameSetting : Singleton<GameSetting>
{
    // Not SysEnv.SettingDataKey: SysEnv keeps its own two lock settings under that key, and each
    // text would overwrite the other.
    private const string DataKey = "gameSettingDataKeyTo";

    public SettingData datas = new SettingData();

    public class SettingData
    {
        public enum Performance
        {
            Low,
            Medium,
            High,
        }

        // Lowered to Low by the FPS check when the battle runs slowly.
        public Performance performance = Performance.High;
        // The movement stick snaps to eight directions.
        public bool simulatorOperation = false;
        // A hard press (3D Touch) on the fire stick fires.
        public bool fore3DTouch = false;
        // Dragging too far from where the fire button was pressed cancels the shot.
        public bool fireFollow = true;
        // The player's own tank overlay shows the player's info.
        public bool showUserInfo = true;
        // BattleSettings values by BattleSettings.type name; a missing name has its default.
        public Dictionary<string, float> battleSettings = new Dictionary<string, float>();
    }

    /// <summary>
    /// Reads the stored settings; with none stored, or a text that does not parse, the defaults.
    /// </summary>
    public void Init()
    {
        SettingData data = null;
        string text = GamePlayerPrefs.GetString(DataKey);
        if (!string.IsNullOrEmpty(text))
        {
            try
            {
                data = JsonMapper.ToObject<SettingData>(text);
            }
            catch (JsonException e)
            {
                Util.LogWarning("GameSetting: stored settings unreadable, defaults used: " + e.Message);
            }
        }
        if (data == null)
        {
            data = new SettingData();
        }
        if (data.battleSettings == null)
        {
            data.battleSettings = new Dictionary<string, float>();
        }
        datas = data;
    }

    /// <summary>
    /// Stores the settings in GamePlayerPrefs; flush also writes the preferences file now, otherwise
    /// the next GamePlayerPrefs.Save does.
    /// </summary>
    public void Save(bool flush)
    {
        GamePlayerPrefs.SetString(DataKey, JsonMapper.ToJson(datas), flush);
    }
}
