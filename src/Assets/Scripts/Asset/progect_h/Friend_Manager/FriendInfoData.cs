/// <summary>
///  好友信息数据
/// </summary>
public class FriendInfoData : FriendInfo
{
}
