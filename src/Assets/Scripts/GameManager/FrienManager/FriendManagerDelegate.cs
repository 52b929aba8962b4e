/// <summary>
/// 好友请求成功/失败的回调
/// </summary>
public delegate void FriendManagerDelegate();
