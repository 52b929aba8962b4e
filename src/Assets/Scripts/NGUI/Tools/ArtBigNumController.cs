using UnityEngine;

/// <summary>
/// 艺术字数值显示(战斗力等): 数字标签加单位/说明标签Unit
/// </summary>
public class ArtBigNumController : BigNumController
{
    public UILabel Unit;

    public void ShowBigNumber(string num)
    {
        InitUI(num);
    }

    public void ShowBigNubmer(string num, Color color)
    {
        InitUI(num);
        numLabel.color = color;
    }
}
