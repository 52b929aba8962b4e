/// <summary>
/// 道具获取途径描述文件
/// </summary>
public class ToolGetWaysInfo
{
    private int getWayId;//跳转地址ID
    private int functionModelId;//功能模块ID
    private string functionModelName;//功能模块名称
    private string chapterChildName;//章节子集名称
    private int grade;//等级限制

    public ToolGetWaysInfo()
    { }
    /// <summary>
    /// Only this constructor sets the fields, and every property is getter-only, so values don't
    /// change after construction; the parameterless constructor leaves ids at 0 and names null.
    /// </summary>
    public ToolGetWaysInfo(int getWayId, int functionModelId, string functionModelName, string chapterChildName, int grade)
    {
        this.getWayId = getWayId;
        this.functionModelId = functionModelId;
        this.functionModelName = functionModelName;
        this.chapterChildName = chapterChildName;
        this.grade = grade;
    }

    public int ToolGetWayId
    {
        get { return getWayId; }
    }
    public int FunctionModelId
    {
        get { return functionModelId; }
    }
    public string FunctionModelName
    {
        get { return functionModelName; }
    }
    /// <summary>
    /// Reads the grade field under a different name.
    /// </summary>
    public int WayLimitGrade
    {
        get { return grade; }
    }
}
