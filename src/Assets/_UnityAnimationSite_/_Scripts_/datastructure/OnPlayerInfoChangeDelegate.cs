/// <summary>
/// 玩家信息变化的类型
/// </summary>
public enum PlayerEventEnum
{
    MoneyChange,
    RMBChange,
    HuntChange,
    LevelChange,
    HonourChange,
    ExpProcessBarChange,
    ChallengeBarChange,
    VipInfoChange
}

/// <summary>
/// 玩家信息变化的通知
/// </summary>
public delegate void OnPlayerInfoChangeDelegate(PlayerDataClass.PlayerInfo playerInfo, PlayerEventEnum playerEventEnum);
