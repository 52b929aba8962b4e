/*
 * Settings window for volume, mute, push notification and friend recommendation, plus logout.
 * begin hides logout buttons on some channels, copies stored values from GameSettingManager into
 * the controls, and then binds the change handlers. Those handlers write each change to
 * GameSettingManager and the audio manager. SaveGameSetting is called only on close and on a
 * confirmed logout.
 */
using UnityEngine;
public class SystemSetWindow : NGUI_windowBase
{
    public UISlider soundslider;//声音
    public UICheckbox friend;//推荐好友
    public UICheckbox soundBox;//静音
    public UICheckbox notifiBox;//推送
    public UIButton logout;//注销
    public GameObject zhuxiaobutton;
    /// <summary>
    /// Stays true until OnStartAnimComplete, so checkbox handlers that fire before then change the
    /// setting without a click sound.
    /// </summary>
    private bool isInit = true; //判断是否为第一次初始化

    public void InitSystemSetWindow()
    {
    }
    void OnSliderChange(float num)//声音变化
    {
        // Applies the new volume to playback at once and records it in the settings, which are
        // saved on close or logout.
        GameManager.GetInstance().AudioManager.ChangeVolume(num);
        GameManager.GetInstance().GameSettingManager.SetGameSoundVolume(num);


    }
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
        {
            case "close":// 关闭按钮
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Records the last login time and saves before hiding; otherwise slider and
                // checkbox changes are not saved here.
                GameManager.GetInstance().GameSettingManager.SetGameLastLoginTime();
                GameManager.GetInstance().GameSettingManager.SaveGameSetting();
                this.HideWindow(true);
                break;
            case "loginOutButton":// 注销

                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                OptionWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<OptionWindow>("OptionWindow");
                string str = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS096");
                win.InitOptionWindow(str, null, null, false, false);//这个一定要写在回调方法前
                // The logout itself runs only from this OK callback.
                win.OnClickOkEvent = delegate()
                {
                    this.HideWindow(true);
               
                    GameManager.GetInstance().GameSettingManager.SaveGameSetting();// 点击确定按钮以后就不要点击关闭按钮了哈

                    // On Android and in the editors, the listed channels return to the login scene
                    // inside the game, and any other channel calls Android_SDK_Manager.LogOut.
                    // iPhone always uses LogOut, and on other platforms the window only hides and
                    // saves.
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        switch (GameManager.GetInstance().PlateForm)
                        {
                            case pvz_plantform.huawei:
                            case pvz_plantform.s360:
                            case pvz_plantform.UC:
                            case pvz_plantform.pps:
                            case pvz_plantform.xiaomi:
                            case pvz_plantform.DANGLE:
                            case pvz_plantform.wandoujia:
                            case pvz_plantform.pingan:
                            case pvz_plantform.duoku:
                                GameManager.GetInstance().BackToLoginScene();//注销
                                break;
                            default:
                                Android_SDK_Manager.LogOut();//这个是注销账户接口
                                break;
                        }

                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        Android_SDK_Manager.LogOut();//这个是注销账户接口
                    }

                };

                break;
            case "defaultButton"://恢复默认设置
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                SetDefaultSetting();
                break;
        }
    }

    void SetDefaultSetting()
    {
        // Resets the stored values first, then reads them back so the controls show the defaults.
        GameManager.GetInstance().GameSettingManager.SetGameSettingDefaultValue();
        notifiBox.isChecked = GameManager.GetInstance().GameSettingManager.GetGameNotification();
        friend.isChecked = GameManager.GetInstance().GameSettingManager.GetCanRecommendFriend();
        soundBox.isChecked = GameManager.GetInstance().GameSettingManager.GetGameAudioMute();
        soundslider.sliderValue = GameManager.GetInstance().GameSettingManager.GetGameSoundVolume();

    }

    void OnClickFriend(bool isChoose)//是否推荐好友选择
    {
        // The click sound plays only after the open animation; see isInit.
        if(!isInit)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
        }
        friend.isChecked = isChoose;
        GameManager.GetInstance().GameSettingManager.SetCanRecommendFriend(isChoose);

    }

    void OnClickNotification(bool isChoose)//推送选择
    {
        if(!isInit)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
        }
        notifiBox.isChecked = isChoose;
        GameManager.GetInstance().GameSettingManager.SetGameNotification(isChoose);
    }

    public override void OnStartAnimComplete()
    {
        base.OnStartAnimComplete();
        isInit = false;
    }

    void OnClickSoundBox(bool isChoose)//是否静音
    {
        if(!isInit)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
        }
        Debug.LogError("sound:::" + isChoose);
        soundBox.startsChecked = isChoose;
        GameManager.GetInstance().GameSettingManager.SetGameAudioMute(isChoose);

        // Mute is both stored and applied to live audio.
        GameManager.GetInstance().AudioManager.ChangeSoundMute(isChoose);

        // While muted, the slider and its thumb lose their colliders so the volume cannot be
        // dragged; begin applies the same rule to the stored mute state.
        if (!isChoose)
        {
            soundslider.collider.enabled = true;
            soundslider.thumb.collider.enabled = true;
        }
        else
        {
            soundslider.collider.enabled = false;
            soundslider.thumb.collider.enabled = false;
        }
    }
    protected override void begin()
    {
        base.begin();
        // The logout button is hidden only on Android for these channels. zhuxiaobutton is hidden
        // for the set below on any OS, except UC, which counts only on iPhone.
        if (GameNameManager.Is91Platform() || GameManager.GetInstance().PlateForm == pvz_plantform.mumayi)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                logout.gameObject.SetActive(false);
            }
        }
        Debug.Log("GameManager.GetInstance().PlateForm:" + GameManager.GetInstance().PlateForm);

        if (GameNameManager.Is91Platform() || (GameManager.GetInstance().PlateForm == pvz_plantform.UC && Application.platform == RuntimePlatform.IPhonePlayer) || GameManager.GetInstance().PlateForm == pvz_plantform.PingGuoYuan)
        {
            zhuxiaobutton.SetActive(false);
        }

        ///<2>初始化UI显示部分
        notifiBox.isChecked = GameManager.GetInstance().GameSettingManager.GetGameNotification();
        // Values are read from GameSettingManager each time the window begins, and the handlers
        // are bound after them.
        friend.isChecked = GameManager.GetInstance().GameSettingManager.GetCanRecommendFriend();
        soundBox.startsChecked = GameManager.GetInstance().GameSettingManager.GetGameAudioMute();
        soundslider.sliderValue = GameManager.GetInstance().GameSettingManager.GetGameSoundVolume();
        //绑定方法
        soundslider.onValueChange = OnSliderChange;
        friend.onStateChange = OnClickFriend;
        notifiBox.onStateChange = OnClickNotification;
        soundBox.onStateChange = OnClickSoundBox;

        if (GameManager.GetInstance().GameSettingManager.GetGameAudioMute())
        {
            soundslider.collider.enabled = false;
            soundslider.thumb.collider.enabled = false;
        }
        else
        {
            soundslider.collider.enabled = true;
            soundslider.thumb.collider.enabled = true;
        }
    }
}
