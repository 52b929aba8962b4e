/*
 * One slot in the picture book grid. SetButton stores the plant or item id the slot shows, and a
 * click opens the plant or item detail window for that id, chosen by the parent PictureWindow's
 * current tab index (0 means plants).
 */
using UnityEngine;

public class PictureButton : NGUI_buttonBase
{

    /// <summary>
    /// 编号图片
    /// </summary>
    public UILabel NumLabel;
    /// <summary>
    /// 物品图片
    /// </summary>
    public UITexture IconTexture;

    private int currentPlantId;
    public void SetButton(int orgPid)
    {
        currentPlantId = orgPid;
    }

     public override void DoClickEvent()
     {
         GameManager.GetInstance().AudioManager.AddSound("button_normal");
         // fatherWindow must be a PictureWindow; it is set through setFatherWindow when the page
         // is filled.
         if ((fatherWindow as PictureWindow).GetCurrentClickButtonIndex() == 0)
         {
             PictruePlantWindow pictruePlantWindow = GameManager.GetInstance().NGUIManager.OpenWindow<PictruePlantWindow>("PictruePlantWindow");
             pictruePlantWindow.InitPictruePlantWindow(currentPlantId);
         }
         else
         {
             PictrueToolWindow pictrueToolWindow = GameManager.GetInstance().NGUIManager.OpenWindow<PictrueToolWindow>("PictrueToolWindow");
             pictrueToolWindow.InitPictrueToolWindow(currentPlantId);
         }
     }
}
