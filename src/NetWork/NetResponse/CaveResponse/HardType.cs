/// <summary>
/// 狩猎/秘境的挑战难度, 数值作为"type"参数发给服务器
/// </summary>
public enum HardType
{
    easy = 1,           //简单(一星)
    General = 2,        //普通(二星)
    Difficulty = 3      //困难(三星)
}
