/// <summary>
/// 天赋类型,值为PlantTalentProperties.typeVsId的下标(talent_1..talent_9)
/// </summary>
public enum PropType
{
    MengGong = 0, //猛攻
    QiangZhuang,  //强壮
    JiZhong,      //集中
    HuanYin,      //幻影
    JiFeng,       //疾风
    GuangDun,     //光盾
    PoJi,         //破击
    DuWu,         //毒雾
    JingHua = 8   //净化
}
