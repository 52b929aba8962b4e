/*
 * A floating error banner. begin places it at half the screen width and minus half the height.
 * startError fills the label and widens the background to fit the text. DoUpdate drifts the banner
 * upward as its life runs down, then fades the panel and hides it.
 */
using UnityEngine;

public class MessageErrorLine : NGUI_windowBase {

    public UILabel messageboxlabel;
    public UISprite BackBG;
    public UIPanel panel;
    public float fadeOutTime=0.8f;
    public float lifeTime=1f;

    protected override void begin()
    {
        base.begin();
        this.gameObject.transform.localPosition = new Vector3(Screen.width * 0.5f, - Screen.height*0.5f, this.gameObject.transform.localPosition.z);
    }

    public void startError(string actionText)
    {
        fadeOutTime = 0.5f;
        if (messageboxlabel == null)
        {
            messageboxlabel = this.GetComponentInChildren<UILabel>();
        }
        if (BackBG == null)
        {
            BackBG = this.GetComponentInChildren<UISprite>();
        }
        messageboxlabel.text = actionText;

        // The background only grows, to the text width plus 10; for example, 200-pixel text on a
        // 150-wide background makes it 210.
        if (BackBG.transform.localScale.x < messageboxlabel.labelSizePixel.x)
        {
            BackBG.transform.localScale = new Vector3(messageboxlabel.labelSizePixel.x+10, BackBG.transform.localScale.y, BackBG.transform.localScale.z);
        }
 
    }

    public override void DoDisable()
    {
        base.DoDisable();
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        lifeTime -= Time.deltaTime;
        this.transform.localPosition += new Vector3(0, 50 * Time.deltaTime, 0);
        // Fading starts when lifeTime is 0.2 or less. With lifeTime 1 and the 0.5 set by
        // startError, the banner rises for 0.8 s, then loses 0.5 alpha over 0.5 s before hiding.
        if(lifeTime<=0.2f)
        {
            if(fadeOutTime>0)
            {
                fadeOutTime -= Time.deltaTime;
                panel.alpha -= Time.deltaTime;
            }
            else
            {
                this.HideWindow(true);
            }
            
        }
    }
}
