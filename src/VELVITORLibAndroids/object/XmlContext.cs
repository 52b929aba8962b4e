/// <summary>
/// XML解析上下文(Parser.parse的参数)
/// </summary>
public class XmlContext
{
}
