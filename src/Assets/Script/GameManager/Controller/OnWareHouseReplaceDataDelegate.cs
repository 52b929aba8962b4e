/// <summary>
/// 仓库数据被替换的通知
/// </summary>
public delegate void OnWareHouseReplaceDataDelegate();
