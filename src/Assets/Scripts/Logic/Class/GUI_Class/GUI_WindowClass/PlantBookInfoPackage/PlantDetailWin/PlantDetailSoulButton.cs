/// <summary>
/// 植物详情中的序位按钮: 按住时显示该植物的序位加成(同排行榜的PlantSoulButton)
/// </summary>
public class PlantDetailSoulButton : PlantSoulButton
{
    public OrganismsInfo org
    {
        set { GradeSoul = value.GetSoulLevel(); }
    }
}
