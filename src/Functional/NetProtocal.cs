/// <summary>
/// 领地网络请求id
/// </summary>
public enum NetProtocal
{
    RequsetTerritoryInfo = 1110,
    RequstTerritoryEnter,
    RequestForOccupyEmptyTerritory,
    RequestForReleaseTerritory,
    RequestForRecommendTerritory,
    GetTerritoryReward,
    RequestForForceQuitTerritory,
}
