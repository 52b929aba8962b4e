/// <summary>
/// 秘境章节信息
/// </summary>
public class StoneDungeonChapInfoItem
{
	public int actived;	//章节激活状态 1、2已激活 3未激活
	public int star;	//此章节已获得的星数
}
