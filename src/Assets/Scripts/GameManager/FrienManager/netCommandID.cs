/// <summary>
/// FriendManager 的网络请求id
/// </summary>
public enum netCommandID
{
    _Friends_GetAllFriendsInfoRequest = 1080,
    _Friends_SecretChatRequest,
    _Friends_VisitRequest,
    _Friends_DelFriendRequest,
    _Friends_AgreeAndRefuseRequest,
    _Friends_AllAgreeAndRefuseRequest,
    _Friends_GetListRequest,
    _Friends_SearchUserRequest,
}
