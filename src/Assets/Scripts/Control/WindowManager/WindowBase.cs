using UnityEngine;

/// <summary>
/// graphics
/// window_depth_type
/// </summary>
public enum window_depth_type
{
	AlwayOnBack,//总是最后面的一个面板通常是背景面板 0
	Normal,//大部分的面板类型 1
	AlwayOnTop,//永远在前面的一个面板 2
	CoverTopWin,//与他相交面的面板都会被遮挡 3
	MaskTopWin,//大部分的UI面板类型会被他遮挡 4
	
	LoadingBox,//4D 幕布加载
	messageBox//错误信息UI
};

/*自动缩放类型*/
public enum window_scale_type
{
	neverScale,//不需缩放的类型 老类型 保持原来的大小
	fillHeight,//保持高度不调整，以高度为画布大小

	fillWidth,//保持宽度不调整，以宽度为画布大小

	fillWidthAndHeight,//宽高都会调整，适应画布大小
};

public enum moveState
{
    position,
    nagetive
};

/// <summary>
/// The WindowState,it's as flag in window
/// </summary>
public enum message_type
{
    WIN_OPEN,  //弹出窗口                            0
    WIN_REOPEN,  //窗口是打开状 点击重新打开          1
    WIN_MinimizeHide,  //最小化以后隐藏                     2
    WIN_InActiveHide,  //未激活物体隐藏                     3
    WIN_DISTROY,  //删除脚本  注:中间的销毁过程自己设计   4

    DIALOG_ButtonYES,  //Diablog窗体上是按钮事件            5
    DIALOG_ButtonNO,                                   //6
    DIALOG_ButtonCANCEL,                               //7
    DIALOG_ButtonRETRY,                                //8

    DIALOG_DISTROY,  //删除Diablog脚本                    9

    BUTTON_ButtonCLICK,  //点击Button事件                   10

    LOADINGBOX_START,  //进度条开始                          11
    LOADINGBOX_DISTROY,  //销毁此进度条                    12
    LOADINGBOX_LoadFinish,  //进度条结束                    13
};

#if false // window_message在version.2.0.0/Assets/Script/NGUI/NGUI_windowBase.cs中定义(调用方使用的版本),此处重复定义不参与编译
public delegate void window_message(object sender, NGUIMessage Message);
#endif
