/*
 * Shows a confirmation box with a main and a secondary message, an optional item icon and an
 * optional remind checkbox. InitOptionWindow sets up those parts. Clicks arrive by button name,
 * call OnClickOkEvent or OnClickCancelEvent, and then close through CloseWindow, which raises
 * OnOptionWindowCloseEvent before hiding. Checkbox changes are forwarded to
 * OnRemindChooseChangeEvent.
 */
using UnityEngine;

/// <summary>
/// 确认框
/// </summary>
public class OptionWindow : NGUI_windowBase
{
    /// <summary>
    /// 确认按钮
    /// </summary>
    public Transform buttonSure;
    /// <summary>
    /// 主文本
    /// </summary>
    public UILabel MainDescibe;
    /// <summary>
    /// 次要文本（补充）
    /// </summary>
    public UILabel SecondaryDescribe;
    /// <summary>
    /// 物品图标
    /// </summary>
    public UITexture ItemIcon;
    /// <summary>
    /// 是否提醒勾选
    /// </summary>
    public UICheckbox RemindCheckBox;
    /// <summary>
    /// 提醒根节点
    /// </summary>
    public GameObject RemindRoot;
    /// <summary>
    /// 勾选响应事件
    /// </summary>
    public System.Action<bool> OnRemindChooseChangeEvent;
    /// <summary>
    /// 取消响应事件
    /// </summary>
    public System.Action OnClickCancelEvent;
    /// <summary>
    /// 确认响应事件
    /// </summary>
    public System.Action OnClickOkEvent;
    /// <summary>
    /// 窗口关闭响应事件
    /// </summary>
    public System.Action OnOptionWindowCloseEvent;
    /// <summary>
    /// 动画结束响应事件
    /// </summary>
    public System.Action OnOverAnimation;

    /// <summary>
    /// Runs the base animation-complete handling, then notifies the OnOverAnimation listener if one
    /// is set.
    /// </summary>
    public override void OnOverAnimComplete()
    {
        base.OnOverAnimComplete();
        if (OnOverAnimation != null)
            OnOverAnimation();
    }

    /// <summary>
    /// 初始化选项窗口
    /// </summary>
    /// <param name="mainMessage">主讯息</param>
    /// <param name="secondaryMessage">补充讯息</param>
    /// <param name="toolIcon">物品图标</param>
    /// <param name="needShowRemind">是否显示提醒选择</param>
    /// <param name="checkBoxState">选择框勾选状态</param>
    public void InitOptionWindow(string mainMessage, string secondaryMessage = null, Texture2D toolIcon = null, bool needShowRemind = false, bool checkBoxState = false)
    {
        if (MainDescibe != null)
        {
            MainDescibe.text = mainMessage;
        }
        if (SecondaryDescribe != null)
        {
            SecondaryDescribe.text = secondaryMessage;
        }

        // With an icon, the main label's line width is narrowed to 320 to leave room beside it;
        // without one, the icon object is hidden. ItemIcon is used with no null check in both
        // branches, so it must be assigned.
        if (toolIcon != null)
        {
            ItemIcon.mainTexture = toolIcon;
            MainDescibe.lineWidth = 320;
        }
        else
        {
            ItemIcon.gameObject.SetActive(false);
        }
        //勾选状态
        if (RemindRoot != null)
        {
            // checkBoxState applies only when the remind row is shown; otherwise the row is hidden
            // and the box is left as it was.
            if (needShowRemind)
            {
                RemindRoot.SetActive(true);
                RemindCheckBox.isChecked = checkBoxState;
            }
            else
            {
                RemindRoot.SetActive(false);
            }
        }
        //提醒勾选监听
        if (RemindCheckBox != null)
        {
            // The listener is attached here rather than at startup, so checkbox changes are
            // reported only after InitOptionWindow has run.
            RemindCheckBox.onStateChange += OnCheckBoxChangeState;
        }
    }
    //提醒勾选变化
    void OnCheckBoxChangeState(bool state)
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        if (OnRemindChooseChangeEvent != null)
        {
            OnRemindChooseChangeEvent(state);
        }
    }

    /// <summary>
    /// Raises the close event before hiding, so listeners get it after the ok or cancel callback
    /// from the same click.
    /// </summary>
    void CloseWindow()
    {
        if (OnOptionWindowCloseEvent != null)
        {
            OnOptionWindowCloseEvent();
        }
        HideWindow();
    }
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        // Buttons are matched by object name. Both paths call their own callback first, then play
        // the click sound, then close.
        switch (button.name)
        {
            //取消
            case "Btn_Cancel":
                if (OnClickCancelEvent != null)
                {
                    OnClickCancelEvent();
                }
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                CloseWindow();
                break;
            //确认
            case "Btn_Sure":
                if (OnClickOkEvent != null)
                {
                    OnClickOkEvent();
                }
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                CloseWindow();
                break;
        }
    }
}
