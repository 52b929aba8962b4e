/// <summary>
/// 洞穴网络请求id
/// </summary>
public static class NetType
{
    public const int First_Page = 450;
    public const int OpenCave = 1101;
    public const int OpenGrail = 1102;
    public const int UseTimesand = 1103;
}
