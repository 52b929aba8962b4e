/*
 * Shows a tree whose picture and size follow its height, along with a random hint line, the height
 * number and a notice sprite. Init fills all of these. It runs again with the height the server
 * returns after the bag button asks the control to add height. The back button hides the title
 * window, opens the main window and hides this one.
 */
using UnityEngine;

public class BigTreeWindow : NGUI_windowBase
{
    //大神树的图片
    public UITexture treeIcon;
    //通天树说话的话
    public UILabel labelSay;
    //当前神树的高度
    public UILabel treeHeightNumLabel;
    //圣水和通灵火图片的提示
    public UISlicedSprite bagNews;

    //关闭按钮
    public UIButton Buttonback;
    //大神树的按钮
    public UIButton Button_bag;
    //逻辑控制类
    BigTreeControl control;
    //神树高度
    private int treeHeight;
    //获得随机数
    private void RandomShowHintMessage()
    {
        // Range with int bounds excludes the upper one, so random is 6 to 18; the key is padded to
        // three digits, e.g. 7 gives "@tree007" and 12 gives "@tree012".
        int random = UnityEngine.Random.Range(6, 19);
        string lanStr = "@tree00" + random;
        if (random >= 10)
        {
            lanStr = "@tree0" + random;
        }

        labelSay.text = GameManager.GetInstance().LanguageManager.GetLanguageByName(lanStr);
    }

    // Use this for initialization
    public void Init(BigTreeControl control,int treeHeight,bool hasAddHeight)
    {
        base.init();
        this.control = control;
        TreeIconNum(treeHeight);
        RandomShowHintMessage();
        treeHeightNumLabel.text = treeHeight.ToString();
        Button_bag.gameObject.SetActive(true);
        // The notice shows only while height has not been added; the bag button path always passes
        // true.
        if (hasAddHeight)
        {
            bagNews.gameObject.SetActive(false);
        }
        else
        {
            bagNews.gameObject.SetActive(true);
        }
    }
    //改变神树大小
    public void TreeIconNum(int currentTreeHeight)
    {
        // Bands: 0 to 4 uses ds1, 5 to 9 ds2, 10 and up ds3; e.g. height 7 loads ds2 at 396x628. A
        // negative height matches no band and leaves the current texture and scale.
        if (currentTreeHeight >= 0 && currentTreeHeight < 5)
        {
            treeIcon.mainTexture = Resources.Load("UI/Atlas/BigTree/ds1") as Texture2D;
            treeIcon.transform.localScale = new Vector3(323, 512, 1);
        }
        if (currentTreeHeight >= 5 && currentTreeHeight < 10)
        {
            treeIcon.mainTexture = Resources.Load("UI/Atlas/BigTree/ds2") as Texture2D;
            treeIcon.transform.localScale = new Vector3(396, 628, 1);
        }
        if (currentTreeHeight >= 10)
        {
            treeIcon.mainTexture = Resources.Load("UI/Atlas/BigTree/ds3") as Texture2D;
            treeIcon.transform.localScale = new Vector3(794, 630, 1);
        }
    }
    //播放音效
    private void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }
    public override void buttonEventBase(string gameObjName)
    {
        //本来的button事件，保留！
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
        {
            case "Button_bag":
                addSoundForBtn();
                control.RequestAddHeight
                    (
                        (obj)=>
                        {
                            // The response is converted to int and used as the new height,
                            // redrawing tree, hint and label with the notice hidden.
                            Init(control,UnityUtilty.ConvertData<int>(obj),true);
                        }
                    );
                // Hidden at once, before the response arrives.
                bagNews.gameObject.SetActive(false);
                break; 
            case "Buttonback":
                addSoundForBtn();
                control.HidePlayerTitleWindow();
                control.OpenMainWindow();
                HideWindow();
                break;
        }
    }
}
