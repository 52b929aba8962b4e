using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 分页列表: 预制中的第一页为模板页,按数据个数复制出各页,页中的每个子物体是一个格子;
/// 子类在CreateButton中把第index个数据填进格子,moveUp/moveDown翻页(只显示当前页)
/// </summary>
public class NGUI_contentBase1 : pvz_monobase
{
    public NGUI_windowBase fatherWindow;

    /// <summary>
    /// 模板页,也是第一页
    /// </summary>
    public GameObject pageTemplate;

    /// <summary>
    /// 所有页,第一页为模板页
    /// </summary>
    [HideInInspector, System.NonSerialized]
    public List<GameObject> pageList;

    /// <summary>
    /// 每页的格子数
    /// </summary>
    [HideInInspector]
    public int pageChildCount;

    /// <summary>
    /// 各页是否已经建好,置为false后init会重建
    /// </summary>
    [HideInInspector]
    public bool loaded = false;

    /// <summary>
    /// 翻页滚动条(可不设): 拖到0为第一页,拖到1为最后一页
    /// </summary>
    public UIScrollBar pageScrollBar;

    private int currentPage = 0;

    /// <summary>
    /// 绑定按钮: 格子上的按钮点击后通知父窗口
    /// </summary>
    public virtual void initAllButton(GameObject each)
    {
        NGUI_buttonBase button = each.GetComponent<NGUI_buttonBase>();
        if (button != null)
        {
            button.setFatherWindow(fatherWindow);
        }
    }

    /// <summary>
    /// 把第index个数据填进page页的第buttonIndex个格子,由子类实现
    /// </summary>
    public virtual void CreateButton(int index, GameObject page, int buttonIndex)
    {
    }

    /// <summary>
    /// 删除复制出的页,只留模板页,回到第一页
    /// </summary>
    public void InitPageList()
    {
        if (pageList != null)
        {
            foreach (GameObject page in pageList)
            {
                if (page != pageTemplate)
                {
                    Destroy(page);
                }
            }
        }
        pageList = new List<GameObject>();
        pageList.Add(pageTemplate);
        pageChildCount = pageTemplate.transform.childCount;
        ShowPage(0);
        if (pageScrollBar != null)
        {
            pageScrollBar.onChange -= OnPageScroll;
            pageScrollBar.onChange += OnPageScroll;
        }
    }

    private void OnPageScroll(UIScrollBar bar)
    {
        ShowPage(Mathf.RoundToInt(bar.scrollValue * (pageList.Count - 1)));
    }

    /// <summary>
    /// 按数据个数建好所需的页
    /// </summary>
    public void init(int count)
    {
        CheckPageList();
        if (loaded)
        {
            return;
        }
        int pageCount = count > pageChildCount ? (count + pageChildCount - 1) / pageChildCount : 1;
        for (int i = pageList.Count; i < pageCount; i++)
        {
            GameObject page = Instantiate(pageTemplate) as GameObject;
            page.name = pageTemplate.name + i;
            page.transform.parent = pageTemplate.transform.parent;
            page.transform.localPosition = pageTemplate.transform.localPosition;
            page.transform.localScale = pageTemplate.transform.localScale;
            page.SetActive(i == currentPage);
            pageList.Add(page);
        }
        foreach (GameObject page in pageList)
        {
            for (int j = 0; j < pageChildCount; j++)
            {
                initAllButton(page.transform.GetChild(j).gameObject);
            }
        }
        loaded = true;
    }

    /// <summary>
    /// 刷新所有格子: 前count个格子填数据,其余的隐藏
    /// </summary>
    public void updateAllIndex(int count)
    {
        CheckPageList();
        for (int i = 0; i < pageList.Count; i++)
        {
            // 子类用GetComponentInChildren找格子的部件,它只找激活的物体: 填格子时页要激活
            pageList[i].SetActive(true);
            for (int j = 0; j < pageChildCount; j++)
            {
                int index = i * pageChildCount + j;
                GameObject button = pageList[i].transform.GetChild(j).gameObject;
                button.SetActive(index < count);
                if (index < count)
                {
                    CreateButton(index, pageList[i], j);
                }
            }
            pageList[i].SetActive(i == currentPage);
        }
    }

    public void hideAllButton()
    {
        CheckPageList();
        foreach (GameObject page in pageList)
        {
            page.SetActive(false);
        }
    }

    public void showAllButton()
    {
        CheckPageList();
        ShowPage(currentPage);
    }

    /// <summary>
    /// 上一页
    /// </summary>
    public void moveUp()
    {
        CheckPageList();
        if (currentPage > 0)
        {
            ShowPage(currentPage - 1);
        }
    }

    /// <summary>
    /// 下一页
    /// </summary>
    public void moveDown()
    {
        CheckPageList();
        if (currentPage < pageList.Count - 1)
        {
            ShowPage(currentPage + 1);
        }
    }

    /// <summary>
    /// 第一次使用时记下模板页
    /// </summary>
    private void CheckPageList()
    {
        if (pageList == null)
        {
            InitPageList();
        }
    }

    private void ShowPage(int page)
    {
        currentPage = page;
        for (int i = 0; i < pageList.Count; i++)
        {
            pageList[i].SetActive(i == currentPage);
        }
    }
}
