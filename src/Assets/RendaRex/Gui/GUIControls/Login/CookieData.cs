/// <summary>
/// 登录验证返回的会话cookie
/// </summary>
public class CookieData : NetExcepitonData
{
    public string pvz_ios_cookie;
}
