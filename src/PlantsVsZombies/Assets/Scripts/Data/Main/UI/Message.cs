/// <summary>
/// 一条聊天消息(聊天服务器返回的数据)
/// </summary>
public class Message
{
    /// <summary>
    /// 消息序号,由聊天服务器递增分配
    /// </summary>
    public int id;
    /// <summary>
    /// 消息类型,见ChatWindowControl.AddNoramlMessageWithOutShow(3为私聊)
    /// </summary>
    public int type;
    /// <summary>
    /// 发送者玩家ID
    /// </summary>
    public string src_id;
    /// <summary>
    /// 接收者(私聊对象)
    /// </summary>
    public string desc_id;
    /// <summary>
    /// 消息内容
    /// </summary>
    public string text;

    public Message()
    {
    }

    public Message(int type, string srcId, string descId, string text)
    {
        this.type = type;
        this.src_id = srcId;
        this.desc_id = descId;
        this.text = text;
    }

    public string getText()
    {
        return text;
    }

    public void setText(string text)
    {
        this.text = text;
    }

    public string getSrcID()
    {
        return src_id;
    }

    public int getType()
    {
        return type;
    }

    public string getDescId()
    {
        return desc_id;
    }
}
