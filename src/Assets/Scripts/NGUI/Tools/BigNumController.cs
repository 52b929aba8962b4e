using UnityEngine;

/// <summary>
/// 数值显示: 依次把数值填进数字标签(一个数值; 当前值/上限; 原值、新值、增加值),没有数值的标签隐藏
/// </summary>
public class BigNumController : pvz_monobase
{
    public UILabel numLabel;
    public UILabel secondNumLabel;
    public UILabel addNumLabel;

    public void InitUI(params string[] nums)
    {
        UILabel[] labels = { numLabel, secondNumLabel, addNumLabel };
        for (int i = 0; i < labels.Length; i++)
        {
            if (labels[i] == null)
            {
                continue;
            }
            string num = i < nums.Length ? nums[i] : string.Empty;
            labels[i].text = num;
            labels[i].gameObject.SetActive(!string.IsNullOrEmpty(num));
        }
    }

    /// <summary>
    /// 清空所有数字标签
    /// </summary>
    public void InitLabel()
    {
        InitUI();
    }
}
