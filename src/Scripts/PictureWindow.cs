/*
 * Picture book window that pages through all plants or all items, 14 per page, reusing the same 14
 * button slots for both. InitPictureWindow starts on the plant tab. The tab buttons reset to page
 * 1 and refill the slots, and the arrow buttons step pageIndex. Each fill builds and caches a
 * sorted id list on first use, clamps pageIndex to the valid range, and then fills or hides each
 * slot; PicturePage writes the total page count. currentClickButtonIndex records the tab (0
 * plants, 1 items), and each slot reads it on click.
 */
using System.Collections.Generic;
using UnityEngine;

public class PictureWindow : NGUI_windowBase
{
    //标记显示当前图鉴
    public enum InitAllPage
    {
        /// <summary>
        /// 植物图鉴
        /// </summary>
         PlantAllPagePicture,
        /// <summary>
        /// 物品图鉴
        /// </summary>
         ToolAllPagePictrue,

    } 

    private InitAllPage initPictrueAllPage;
    /// <summary>
    /// 植物图片数组
    /// </summary>
    public GameObject[] Picturebuttons = new GameObject[14];
    /// <summary>
    /// 植物（图鉴的分类选择）
    /// </summary>
    public UICheckbox plantbutton;
    /// <summary>
    /// 工具
    /// </summary>
    public UICheckbox Toolbutton;

    /// <summary>
    /// 全部页数
    /// </summary>
    public UILabel AllPageLabel;
    /// <summary>
    /// 当前页数
    /// </summary>
    public UILabel CurrentPageLabel;

    /// <summary>
    /// Cache of all plant base info, loaded together with orgIndexList on the first plant fill.
    /// </summary>
    Dictionary<int, OrganismsBaseInfo> orgBaseInfos = null;

    /// <summary>
    /// 当前点到了植物图鉴0，还是工具图鉴1
    /// </summary>
    private int currentClickButtonIndex;

    /// <summary>
    /// Sorted plant ids for the plant tab; null until that tab is first filled.
    /// </summary>
    List<int> orgIndexList = null;

    Dictionary<int, ToolInfo> toolInfo;
    List<int> toolIndexList;
    /// <summary>
    /// One-based page number shared by both tabs; switching tabs resets it to 1.
    /// </summary>
    private int pageIndex = 1;
    public int AllPage;

    private PictureButton currentClickPictureButton;

    /// <summary>
    /// 初始化图鉴
    /// </summary>
    public void InitPictureWindow()
    {
        SetWindowCollider();
        //默认初始化进入
        InitPlantPicture(-1);
        PicturePage(InitAllPage.PlantAllPagePicture);
    }

    /// <summary>
    /// Ascending comparison used to sort both id lists.
    /// </summary>
    int SortList(int id1, int id2)
    {
        return id1.CompareTo(id2);
    }

    /// <summary>
    /// 初始化植物图鉴
    /// </summary>
    /// <param name="moveDirection">是向左翻页还是向右翻页</param>
    public void InitPlantPicture(int moveDirection)
    {
        // Built once, on the first plant fill. Ids of 2000 or more are left out and the rest are
        // sorted, and later calls reuse the list and only move the page.
        if (orgIndexList == null)
        {
            //获取所有植物静态信息
            orgBaseInfos = GameManager.GetInstance().OrganismManager.GetAllOrgBaseInfo();
            orgIndexList = new List<int>();
            foreach (var item in orgBaseInfos.Keys)
            {
                if (item < 2000)
                {
                    orgIndexList.Add(item);
                }
            }
            orgIndexList.Sort(SortList);
        }
       

        if (orgIndexList != null)
        {
            // 1 steps forward and 0 steps back. Any other value, such as -1, keeps the page, which
            // is how init and tab switches redraw page 1.
            if (moveDirection == 1)
            {
                pageIndex++;
            }
            else if(moveDirection == 0)
            {
                pageIndex--;
            }

            // Clamps to the last page, e.g. 30 plants give ceil(30 / 14) = 3 pages. With an empty
            // list the last page is 0, and the lower clamp then raises it back to 1.
            if (pageIndex > Mathf.CeilToInt(orgIndexList.Count / 14f))
            {
                pageIndex = Mathf.CeilToInt(orgIndexList.Count / 14f);
            }

            if (pageIndex < 1)
            {
                pageIndex = 1;
            }

            for (int i = 0; i < 14; ++i)
            {
                // Slot i on page p shows list entry i + (p − 1) × 14. For example, page 3 of 30
                // entries shows entries 28 and 29 in slots 0 and 1 and hides slots 2 to 13.
                int index = i + (pageIndex - 1) * 14;
                Picturebuttons[i].SetActive(orgIndexList.Count > index);
                if (orgIndexList.Count <= index)
                {
                    continue;
                }
                int key = orgIndexList[index];

                //得到物品静态信息
                OrganismsBaseInfo orgBaseInfo = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(key);
                // A slot whose id has no base info stays active and keeps what it showed before.
                if (orgBaseInfo == null)
                {
                    continue;
                }

                Texture2D tx2d = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(orgBaseInfo);
                PictureButton pb = Picturebuttons[i].GetComponent<PictureButton>();
                pb.NumLabel.text = "NO." + orgBaseInfo.BaseId.ToString();
                pb.SetButton(orgBaseInfo.BaseId);
                pb.setFatherWindow(this);

                // Plant icons use an 86 × 100 scale; item icons use 86 × 86.
                pb.IconTexture.transform.localScale = new Vector3(86f, 100f, 0f);
                if (tx2d != null)
                    Picturebuttons[i].GetComponent<PictureButton>().IconTexture.mainTexture = tx2d;
            }

            // Only the current page and a slash are written here; the total after the slash is in
            // AllPageLabel, set by PicturePage.
            CurrentPageLabel.text = pageIndex.ToString() + " / ";
        }
    }
    /// <summary>
    /// 初始化物品图鉴
    /// </summary>
    /// <param name="moveDirection">是向左翻页还是向右翻页</param>
    public void InitToolPictrue(int moveDirection)
    {
        if (toolIndexList == null)
        {
            //获取所有物品静态信息
            toolInfo = GameManager.GetInstance().ToolManager.GetAllToolInfo();
            toolIndexList = new List<int>();
            foreach (var item in toolInfo.Keys)
            {
                toolIndexList.Add(item);
            }
            toolIndexList.Sort(SortList);
        }
       
        // With no items, nothing on the page is touched.
        if (toolIndexList != null && toolIndexList.Count > 0)
        {
            // Unlike the plant version, every value other than 1 steps back. The calls with -1
            // still land on page 1, because pageIndex was just reset to 1 and the clamp below
            // raises 0 back to 1.
            if (moveDirection == 1)
                pageIndex++;
            else
                pageIndex--;
            if (pageIndex > Mathf.CeilToInt(toolIndexList.Count / 14f))
            {
                pageIndex = Mathf.CeilToInt(toolIndexList.Count / 14f);
            }

            if (pageIndex < 1)
            {
                pageIndex = 1;
            }

            for (int i = 0; i < 14; ++i)
            {
                int index = i + (pageIndex - 1) * 14;
                Picturebuttons[i].SetActive(toolIndexList.Count > index);
                if (toolIndexList.Count <= index)
                {
                    continue;
                }
                int key = toolIndexList[index];

                //得到物品静态信息
                ToolInfo tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(key);
                if (tool == null)
                {
                    continue;
                }

                Texture2D tx2d = GameManager.GetInstance().ToolManager.GetIconByToolID(tool.Toolid);
                PictureButton pb = Picturebuttons[i].GetComponent<PictureButton>();
                pb.NumLabel.text = "NO." + tool.Toolid.ToString();
                pb.SetButton(tool.Toolid);
                pb.setFatherWindow(this);
                pb.IconTexture.transform.localScale = new Vector3(86f, 86f, 0f);
                if (tx2d != null)
                    Picturebuttons[i].GetComponent<PictureButton>().IconTexture.mainTexture = tx2d;
            }

            CurrentPageLabel.text = pageIndex.ToString() + " / ";
        }
    }

    /// <summary>
    /// 获取植物分类
    /// </summary>
    /// <returns></returns>
    public int GetCurrentClickButtonIndex()
    {
        return currentClickButtonIndex;
    }

    /// <summary>
    /// 整体页数标记
    /// </summary>
    /// <param name="initPictrueAllPage"></param>
    void PicturePage(InitAllPage initPictrueAllPage)
    {
        switch (initPictrueAllPage)
        {
            case InitAllPage.PlantAllPagePicture:
                // The total is ceil(count / 14). The matching list must already exist, which the
                // callers ensure by filling the page first.
                AllPageLabel.text = Mathf.CeilToInt(orgIndexList.Count / 14f).ToString();
                break;
            case InitAllPage.ToolAllPagePictrue:
                AllPageLabel.text = Mathf.CeilToInt(toolIndexList.Count / 14f).ToString();
                break;
            default:
                break;

        }
    }

    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        switch (button.name)
        {
            //返回
            case "ButtonClose":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Closing reopens the main window through the picture control and then hides this
                // one.
                PictureWindowControl P = GameManager.GetInstance().UIControlManager.GetControl<PictureWindowControl>() as PictureWindowControl;
                P.OpenMainWindow();
                HideWindow();
                break;
            //植物图鉴
            case "PlantsButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Clicking the tab that is already shown does nothing beyond the sound. Otherwise
                // it records the tab, returns to page 1 and redraws.
                if (currentClickButtonIndex == 0)
                {
                    return;
                }
                currentClickButtonIndex = 0;
                pageIndex = 1;
                InitPlantPicture(-1);
                PicturePage(InitAllPage.PlantAllPagePicture);
                break;
                //物品图鉴
            case "ToolsButton":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                if (currentClickButtonIndex == 1)
                {
                    return;
                }
                currentClickButtonIndex = 1;
                pageIndex = 1;
                InitToolPictrue(-1);
                PicturePage(InitAllPage.ToolAllPagePictrue);
                break;
                //向左翻页
            case "ButtonLeft":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // The left arrow picks its list from the plant checkbox; the right arrow picks
                // from the item checkbox.
                if (plantbutton.isChecked)
                {
                   
                        InitPlantPicture(0);
                }
              
                else
                {
                   InitToolPictrue(0);
                }
               
                break;
                //向右翻页
            case "ButtonRight":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                if (Toolbutton.isChecked)
                {
                    InitToolPictrue(1);
                }
                else
                {
                    InitPlantPicture(1);
                }
                break;


        }
    }
    
}
