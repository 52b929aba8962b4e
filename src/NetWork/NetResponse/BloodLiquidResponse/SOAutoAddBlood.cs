/// <summary>
/// 血池自动回血开关状态(服务器hp_restore_state / SetRHS的switchs)
/// </summary>
public enum SOAutoAddBlood
{
    AutoRecovery = 0,   //自动回血
    No = 1              //不自动回血
}
