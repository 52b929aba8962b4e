/*
 * A modal message box whose buttons depend on an error_state set before it begins. begin brings
 * the box forward on z, destroys the buttons that state does not use, and prepares an NGUIMessage.
 * That message is dispatched through WindowEventManager when the closing animation completes.
 * Button clicks hide the window and invoke the matching callback.
 */
using System;

public class MessageBoxWindow:NGUI_windowBase
{
    public UILabel messageboxlabel;

    public UIButton button_ok;

    public UIButton button_cancel;

    public UIButton button_retry;

    public Action OnClickButtonOk;

    public Action OnClickButtonCancel;

    public Action OnClickButtonRetry;

    private error_state ErrorState;

    NGUIMessage MessageBoxMessage;

    /// <summary>
    /// Call this before begin runs, because begin reads ErrorState to decide which buttons to
    /// remove.
    /// </summary>
    public void SetMessageBoxType(error_state errorType)
    {
        this.ErrorState = errorType;
    }

    public override void DoDisable()
    {
        base.DoDisable();
    }

    public override void OnOverAnimComplete()
    {
        base.OnOverAnimComplete();
        // The message type is DIALOG_ButtonCANCEL unless Retry was clicked, which switches it to
        // DIALOG_ButtonRETRY.
        GameManager.GetInstance().WindowEventManager.DispatchMessage(MessageBoxMessage);
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        if (gameObjName == "ButtonRetry")
        {
            MessageBoxMessage.windowMessageType = message_type.DIALOG_ButtonRETRY;
            // Retry hides the box only when a retry callback is set, whereas OK and Cancel always
            // hide it.
            if (OnClickButtonRetry != null)
            {
                this.HideWindow(true);
                OnClickButtonRetry();
            }  
        }
        else if (gameObjName == "ButtonOk")
        {
            this.HideWindow(true);
            if (OnClickButtonOk != null)
            {
                OnClickButtonOk();
            }     
        }
        else if (gameObjName == "ButtonCancel")
        {
            this.HideWindow(true);
            if (OnClickButtonCancel != null)
            {
                OnClickButtonCancel();
            }      
        }
    }

    protected override void begin()
    {
        base.begin();

        this.SetWindowCollider(0);
        // Keeps x and y and sets z to -55000.
        this.transform.localPosition = new UnityEngine.Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -55000);

        MessageBoxMessage = new NGUIMessage();
        MessageBoxMessage.windowMessageType = message_type.DIALOG_ButtonCANCEL;

        // returnOnly leaves only the OK button and netWorkRetry removes only OK; any other state
        // keeps all three buttons.
        switch (ErrorState)
        {
            case error_state.returnOnly:
                if (this.button_cancel != null)
                {
                    UnityEngine.Object.Destroy(button_cancel.gameObject);
                }
                if (this.button_retry != null)
                {
                    UnityEngine.Object.Destroy(button_retry.gameObject);
                }
                break;
            case error_state.netWorkRetry:
                  UnityEngine.Object.Destroy(button_ok.gameObject);
                break;

        }

        this.windowAnim = GUI_anim_class.None;
    }

    /// <summary>
    /// 设置message box显示文本
    /// </summary>
    /// <param name="text"></param>
    public void SetMessageLabel(string text)
    {
        if (messageboxlabel != null)
        {
            messageboxlabel.text = text;
        }
    }
}
