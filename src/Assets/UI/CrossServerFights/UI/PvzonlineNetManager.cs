/// <summary>
/// 跨服奖励窗口的网络请求id
/// </summary>
public class PvzonlineNetManager
{
    public enum LocalRequest
    {
        KnockOutAward = 1028,
        GuessRank,
        CrossServer_GetGuessAward,
    }
}
