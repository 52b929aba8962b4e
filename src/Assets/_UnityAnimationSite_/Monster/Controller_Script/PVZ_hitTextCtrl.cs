using System;
using UnityEngine;

/// <summary>
/// 飘字控制: 显示数字或图标, 上浮一段时间后消失
/// </summary>
public class PVZ_hitTextCtrl : pvz_monobase
{
    /// <summary>
    /// 显示持续时间
    /// </summary>
    public float duration = 1.0f;

    /// <summary>
    /// 上浮速度(每秒)
    /// </summary>
    public float riseSpeed = 60f;

    public UISprite ico;

    public UILabel label;

    /// <summary>
    /// 飘字消失时的回调
    /// </summary>
    public Action OnHitTextDisapearEvent;

    private float showTime = 0;

    /// <summary>
    /// 显示数字
    /// </summary>
    /// <param name="num">显示的文字</param>
    /// <param name="type">0 伤害(红色) 1 收益(预制体原色) 2 暴击(红色放大)</param>
    public void ShowNum(string num, int type)
    {
        label.text = num;
        switch (type)
        {
            case 0:
                label.color = Color.red;
                break;
            case 2:
                label.color = Color.red;
                label.transform.localScale = label.transform.localScale * 1.5f;
                break;
        }
    }

    private void Update()
    {
        showTime += Time.deltaTime;
        transform.localPosition += new Vector3(0, riseSpeed * Time.deltaTime, 0);
        if (showTime >= duration)
        {
            enabled = false;
            if (OnHitTextDisapearEvent != null)
            {
                OnHitTextDisapearEvent();
            }
            Destroy(gameObject);
        }
    }
}
