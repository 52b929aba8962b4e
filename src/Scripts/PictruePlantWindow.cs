/*
 * Detail page for one plant in the picture book. InitPictruePlantWindow looks up the plant's base
 * info by id and copies its name, ids, reward and descriptions into the labels. It then builds a
 * live model of the plant as the preview through InitOrgDetail. The close button plays the click
 * sound and hides the window.
 */
using UnityEngine;

public class PictruePlantWindow : NGUI_windowBase
{

    /// <summary>
    /// 植物图片
    /// </summary>
    public UITexture TextureIcon;
    /// <summary>
    /// 植物名
    /// </summary>
    public UILabel PlantName;
    /// <summary>
    /// 植物编号
    /// </summary>
    public UILabel PlantNumber;
    /// <summary>
    /// 植物属性
    /// </summary>
    public UILabel plantPorper;
    /// <summary>
    /// 索尔产出
    /// </summary>
    public UILabel PlantOutPut;
    /// <summary>
    /// 详细描述
    /// </summary>
    public UILabel describe2;
    /// <summary>
    /// 描述3
    /// </summary>
    public UILabel describe3;

    public GameObject PlantAnimation;

    
    public void InitPictruePlantWindow(int plantId)
    {
        SetWindowCollider();
        // The lookup result is used with no null check, so plantId must exist in the organism
        // manager's data.
        OrganismsBaseInfo orgbaseinfo = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(plantId);
        PlantName.text = orgbaseinfo.Name.ToString();
        PlantNumber.text = orgbaseinfo.AttributeId.ToString();
        plantPorper.text = orgbaseinfo.SpeciesId.ToString();
        PlantOutPut.text = orgbaseinfo.PhotoSynthesisReward.ToString();
        describe3.text  = orgbaseinfo.UseResult.ToString();//use_result
        describe2.text  = orgbaseinfo.GrowRange.ToString();//grew_range
        InitOrgDetail(orgbaseinfo);
        Texture2D tx2d = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(orgbaseinfo);
        // The icon texture is replaced only when one is found; otherwise the previous texture
        // stays.
        if (tx2d != null)
            TextureIcon.mainTexture = tx2d;
    }

    /// <summary>
    /// 初始化植物详细
    /// </summary>
    /// <param name="picPlantData"></param>
    void InitOrgDetail(OrganismsBaseInfo picPlantData)
    {
        // The model is loaded by image id and flagged as an icon. A temporary OrganismsInfo built
        // from the same image id is passed with it to the battle manager, which adds the quality
        // effect to the model.
        GameObject orgModel = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgImageId(picPlantData.ImageId);
        orgModel.GetComponent<PVZ_organisms_ctrl>().isIco = true;

        OrganismsInfo orginfo = GameManager.GetInstance().OrganismManager.CreateTempOrganism(picPlantData.ImageId);

        GameManager.GetInstance().BattleManager.CreateQualityEffect(orgModel, orginfo);

        // The model is parented under PlantAnimation at a fixed local offset and a scale of 1.1,
        // so the preview sits in that slot of the window.
        orgModel.transform.parent = PlantAnimation.transform;
        orgModel.transform.localPosition = new Vector3(27f, -12f, -5f);
        orgModel.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

    }

    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);

        switch (button.name)
        {
            case "CloseButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                HideWindow();
                break;
                
        }
    }
    
}
