/*
 * Controller that swaps the main window for the picture book. OpenWindow opens and initializes
 * PictureWindow and closes the main window. OpenMainWindow brings the main window back, and
 * CloseWindow hides the picture window if it was opened.
 */
using UnityEngine;

public class PictureWindowControl : ControlBase
{


    private PictureWindow picWindow;
    public override string GetControlName()
    {
        // The name is the type's full name, here "PictureWindowControl".
        return typeof(PictureWindowControl).ToString();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        picWindow = GameManager.GetInstance().NGUIManager.OpenWindow<PictureWindow>("PictureWindow");
        picWindow.InitPictureWindow();
        //关闭主窗口
        CloseMainWindow();
    }

    void CloseMainWindow()
    {
        MainWindowControl mw = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mw.CloseWindow();
    }

    public void OpenMainWindow()
    {
        MainWindowControl mw = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mw.OpenWindow();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        if (picWindow != null)
        {
            picWindow.HideWindow();
        }
    }

}
