/// <summary>
/// 植物详情窗口的页签(plantDetailTagContent.tapButtonList的下标): 详情、属性、技能
/// </summary>
public enum PlantDetailTab
{
    Detail_Class,
    Attribute_Class,
    Skill_Class
}
