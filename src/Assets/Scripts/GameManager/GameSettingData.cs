using System.Collections.Generic;

/// <summary>
/// 保存在本地的游戏设置(PlayerPrefs "PVZGameSetting")
/// </summary>
public class GameSettingData
{
    public string LastPlayerName;
    public string LastPassWord;
    public string LastLoginServerId;
    public string LastLoginTime;
    public double SoundVolume;
    public int SoundMute;
    public int CanPushNotifiy;
    public bool CanRecommendFriend;
    public bool TodayOpenWebPage;
    public List<int> PlantTeamIds;
}
