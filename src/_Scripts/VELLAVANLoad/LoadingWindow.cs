/*
 * Loading screen that reads the network group's loading progress on every update and uses it to
 * drive a progress bar, a percent label and an effect that follows the end of the bar, announcing
 * completion once. begin sets up the title, the tip text and the delayed content, resets the
 * finish flag and moves the window along z. Progress listeners registered through
 * RegisterLoadingEvent receive each polled value, and the finish listener runs when the bar first
 * reaches 1. Closing, either through DestoryLoadingWindow or after the exit animation, dispatches
 * a LOADINGBOX_DISTROY message and clears the loading manager's IsLoading flag.
 */
using UnityEngine;
using System;
using LitJson;

public class LoadingWindow : NGUI_windowBase
{
        public string texts;
  
   /// <summary>
   /// Delay in seconds before delayShow is scaled in; it is static, so every LoadingWindow shares
   /// it.
   /// </summary>
   public static float delayTime = 0.6f;
   public  GameObject EffectObj;
   public UILabel HintMessageLabel;
   public UILabel PercentMessageLabel;
   public HProgressBar loadingBar;
   /// <summary>
   /// Last value polled in DoUpdate; the bar keeps its own copy, which never decreases.
   /// </summary>
   float progress = 0;
   /// <summary>
   /// Makes the finish message and callback fire once; it is cleared only in begin.
   /// </summary>
   bool loadingFinish = false;
   private NGUIMessage uiMessage;
   public Transform LogoPoint;
   public GameObject title;

   public GameObject  delayShow;

    public ParticleSystem particle;

   Action<float> OnLoadingEvent;
   Action OnFinishLoadingEvent;

   /// <summary>
   /// Set when a caller supplies tip text, so begin keeps that text instead of drawing a random
   /// tip.
   /// </summary>
   bool isSetTipsText = false;

   /// <summary>
   /// Handlers are added with +=, so registering twice calls them twice; the close paths clear only
   /// the progress handlers, not the finish handlers.
   /// </summary>
   public void RegisterLoadingEvent(Action<float> OnLoadingEvent,Action OnFinishLoadingEvent){
       this.OnLoadingEvent += OnLoadingEvent;
       this.OnFinishLoadingEvent += OnFinishLoadingEvent;
   }

   
   /// <summary>
   /// Drops the progress handlers, tells other windows the loading box is gone, clears the loading
   /// manager's flag and destroys the window object.
   /// </summary>
   public void DestoryLoadingWindow()
   {
	   OnLoadingEvent = null;
        uiMessage = new NGUIMessage();
        uiMessage.SourceWindowName = "LoadingWindow";
        uiMessage.windowMessageType = message_type.LOADINGBOX_DISTROY;
        progress = 0.0f;
       GameManager.GetInstance().WindowEventManager.DispatchMessage(uiMessage);

       GameManager.GetInstance().LoadingManager.IsLoading = false;
       Destroy(this.gameObject);
   } 
   public void SetLoadingTips(string tipsTex)
   {
	   HintMessageLabel.text = tipsTex;
       isSetTipsText = true;
   }

   /// <summary>
   /// Runs after the closing animation: it sends the same notification and flag reset as
   /// DestoryLoadingWindow but does not destroy the object, and it clears any leftover particles.
   /// </summary>
   public  override void OnOverAnimComplete()
   {
       base.OnOverAnimComplete();
       OnLoadingEvent = null;
       uiMessage = new NGUIMessage();
       uiMessage.SourceWindowName = "LoadingWindow";
       uiMessage.windowMessageType = message_type.LOADINGBOX_DISTROY;
       progress = 0.0f;
       GameManager.GetInstance().WindowEventManager.DispatchMessage(uiMessage);
       GameManager.GetInstance().LoadingManager.IsLoading = false;

       if (particle != null)
       {
           particle.Clear();
       }

   }


   /// <summary>
   /// Resets only the polled value; the bar does not move back because SetProgress never lowers it.
   /// ResetLoadProcessBar resets both.
   /// </summary>
   public void ResetLoading()
   {
       progress = 0.0f;
   }

    protected override void begin()
    {
        base.begin();
        // With a progress bar the delayed content is not used and is destroyed; without one it is
        // shown at full scale.
        if (delayShow != null)
        {
          
            if (loadingBar == null)
            {
              
                delayShow.transform.localScale = Vector3.one;
            }
            else
            {
           
                Destroy(delayShow);
            }
            
        }

        // The title is created only once, and only for windows that have a progress bar; platform
        // checks come before game-name checks, and the first match wins.
        if (loadingBar != null && title == null)
        {
            if (GameManager.GetInstance().PlateForm == pvz_plantform.sina)
            {
                title = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("gameTitle_sina_jiangshilaila");
            }
            else if (GameManager.GetInstance().PlateForm == pvz_plantform.ids)
            {
                title = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("gameTitle_ids_wopapa");
            }
            else if (GameManager.GetInstance().PlateForm == pvz_plantform.kaixin)
            {
                title = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("gameTitle_kaixin_jiangshi");
            }
            else if (GameManager.GetInstance().PlateForm == pvz_plantform.pps_store
                || GameManager.GetInstance().PlateForm == pvz_plantform.pps)
            {
                title = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_pps_store");
                var loadingGameTitlePos = title.transform.GetChild(0).localPosition;
                title.transform.GetChild(0).localPosition = new Vector3(loadingGameTitlePos.x, 50, loadingGameTitlePos.y);
            }
            else if (GameNameManager.IsCrazyZombieName())
            {
                title = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_fengkuangdejiangshi");
                var loadingGameTitlePos = title.transform.GetChild(0).localPosition;
                title.transform.GetChild(0).localPosition = new Vector3(loadingGameTitlePos.x, 50, loadingGameTitlePos.y);
            }
            else if (GameNameManager.IsPlantOnlineName())
            {
                title = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_zhiwuonline");
                var loadingGameTitlePos = title.transform.GetChild(0).localPosition;
                title.transform.GetChild(0).localPosition = new Vector3(loadingGameTitlePos.x, 50, loadingGameTitlePos.y);
            }
            else if (GameNameManager.IsBackyardZombieName())
            {
                title = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("GameTitle_BackyardZombie");
                var loadingGameTitlePos = title.transform.GetChild(0).localPosition;
                title.transform.GetChild(0).localPosition = new Vector3(loadingGameTitlePos.x, 50, loadingGameTitlePos.y);
            }
            else
            {
                title = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("gameTitle_normal");
            }
            // Parents the title under LogoPoint and resets its position and scale.
            if (title != null)
            {
                title.transform.parent = LogoPoint;
                title.transform.localPosition = Vector3.zero;
                title.transform.localScale = Vector3.one;
            }
        }

        loadingFinish = false;
        // Each call moves the window another -35000 along z.
        transform.localPosition += new Vector3(0, 0, -35000);
        //逻辑相关
        if (loadingBar != null)
        {
            loadingBar.curProgress = 0;
        }
        if (HintMessageLabel != null && !isSetTipsText)
        {
            HintMessageLabel.text = GameManager.GetInstance().LoadingManager.RandomGetLoadingTips();
        }

        // The delayed show checks delayShow again because the object may have been destroyed
        // during the wait.
        if (loadingBar == null && delayShow != null)
        {
            UnityUtilty.WaitToPlay(delayTime, delegate()
            {
                if(delayShow != null)
                    delayShow.transform.localScale = Vector3.one;
                
            });
        }
    }



    public void SetDescription(string Desc)
    {
        HintMessageLabel.text = Desc;
    }

    
    void SetLoadingProcessLabel(string text)
    {
        if (PercentMessageLabel != null)
        {
            PercentMessageLabel.text = text;
        }
    }

    /// <summary>
    /// Rewinds the bar and the polled value and draws a new random tip; loadingFinish is left
    /// unchanged.
    /// </summary>
    public void ResetLoadProcessBar()
    {
        if (loadingBar != null)
        {
            loadingBar.curProgress = 0;
        }
        progress = 0;
        isSetTipsText = false;
        if (HintMessageLabel != null)
        {
            HintMessageLabel.text = GameManager.GetInstance().LoadingManager.RandomGetLoadingTips();
        }


    }


    /// <summary>
    /// Passes the raw value to the progress handlers, then raises the bar only when the value is
    /// higher, so the bar never goes backwards. Example: 0.426 shows 42%, and values above 1 show
    /// 100%.
    /// </summary>
    void SetProgress(float progress)
    {
        if(OnLoadingEvent != null)
            OnLoadingEvent(progress);
        if (loadingBar != null)
        {
       
            if (progress > loadingBar.curProgress)
            {
                loadingBar.curProgress = progress;
            }

            SetLoadingProcessLabel(((int)Mathf.Clamp(loadingBar.curProgress * 100, 0, 100)).ToString() + "%");
            // Completion needs the bar at 1 or more, no earlier completion since begin, and a
            // network group that is not in its error state; it then dispatches
            // LOADINGBOX_LoadFinish, runs the finish handlers and asks GameManager to clean
            // memory.
            if (loadingBar.curProgress >= 1 &&
                !loadingFinish && GameManager.GetInstance().NetWorkManager.netGroup.GroupState != net_state.hasError)
            {
                NGUIMessage uiMessage = new NGUIMessage();
                uiMessage.SourceWindowName = "LoadingWindow";
                uiMessage.windowMessageType = message_type.LOADINGBOX_LoadFinish;
                GameManager.GetInstance().WindowEventManager.DispatchMessage(uiMessage);
                loadingFinish = true;
                if(OnFinishLoadingEvent != null)
                    OnFinishLoadingEvent();

                GameManager.GetInstance().CleanMemory();
                
            }
        }
       
        
        // Places the effect at the filled end of the bar: parent x plus progress times the bar's
        // and the parent's x scales, truncated to an int. Example: parent x -200, progress 0.5,
        // bar scale 400 and parent scale 1 give x = 0.
        if (EffectObj != null)
        {
            int x = (int)(loadingBar.transform.parent.localPosition.x + loadingBar.curProgress * loadingBar.transform.localScale.x * loadingBar.transform.parent.localScale.x);
            EffectObj.transform.localPosition = new Vector3(x, loadingBar.transform.parent.localPosition.y, -100);
        }

       
        
    }
    /// <summary>
    /// Polls on every update; with no network group nothing changes.
    /// </summary>
    protected override void DoUpdate()
    {
        if (GameManager.GetInstance().NetWorkManager.netGroup == null)
            return;
        progress = GameManager.GetInstance().NetWorkManager.netGroup.GetLoadingGroupProgress();
        // Until resources are ready, 0.05 is subtracted, so a finished group reading 1.0 shows 95%
        // and completion waits for ResourceReady.
        if (!GameManager.GetInstance().NetWorkManager.ResourceReady)
        {
            progress -= 0.05f;
        }
       
        SetProgress(progress);
    }
}
