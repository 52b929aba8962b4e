/*
 * Lets the player submit an invite code or a gift code and shows the result. Start fills the
 * labels from language keys and attaches the two click handlers. Each handler reads its input
 * label: empty text plays the low sound and shows an error banner, while other text plays the
 * normal sound and goes to FellowshipMananger. GetInviteAward and GetGiftAward take the replies.
 * On status 1 the invite path adds the tools listed in the shared control's useInviteCodeData, and
 * the gift path adds a fixed set of tools; status 0 shows a banner.
 */
using UnityEngine;

public class FellowshipInviteCodeWindow : MonoBehaviour 
{
	public UILabel	inputInviteCode;
	public	UILabel	inputGiftCode;
	public	UIButton	getInviteCodeAwardBtn;
	public	UILabel getInviteCodeAwardBtnWord;
	public	UIButton	getGiftCodeAwardBtn;
	public	UILabel getGiftCodeAwardBtnWord;
	public  UILabel	Describe;
	public	UILabel inviteCodeWord;
	public	UILabel giftCodeWord;
	
	private string InviteCode;
	private string GiftCode;
	
	private FellowshipWindowControl FScon;
	
	
	
	private void Start()
	{
		Debug.LogError("Start>>>");
		getInviteCodeAwardBtnWord.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityYQMJL04");
		getGiftCodeAwardBtnWord.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityYQMJL04");
		Describe.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityYQMJL01");
		inviteCodeWord.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityYQMJL02");
		giftCodeWord.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityYQMJL03");
		// Both input labels start out holding localized text, so the empty check in the click
		// handlers only fires once that text has been cleared.
		inputInviteCode.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityYQMJL05");
		inputGiftCode.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@ActivityYQMJL06");
		
		// Assigning onClick replaces any delegate already on the listener instead of adding
		// another one.
		UIEventListener.Get(getInviteCodeAwardBtn.gameObject).onClick= OnClickGetInviteCodeAwardButton;
		UIEventListener.Get(getGiftCodeAwardBtn.gameObject).onClick=  OnClickGetGiftCodeAwardButton;
	}	
	
	
	/// <summary>
    /// 输入邀请码按钮
    /// </summary>
	private void OnClickGetInviteCodeAwardButton(GameObject go)
	{
		InviteCode=	this.inputInviteCode.text;
	

		// Only non-empty text reaches FellowshipMananger; empty text ends at the error banner.
		if(InviteCode.Equals(string.Empty)||InviteCode==null)
		{
			Debug.LogError("btn_low~!!!!!!!!!!");
			GameManager.GetInstance().AudioManager.AddSound("button_low");
			string info = GameManager.GetInstance().LanguageManager.GetLanguageByName("@activate_msg_0");
			
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(info);
			
		}
		else
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().FellowshipMananger.SentUseInviteCodeInfo(InviteCode);
			//使用邀请码接口
		}
	}
	
	
	/// <summary>
    /// 输入礼品码按钮
    /// </summary>
  private void OnClickGetGiftCodeAwardButton(GameObject go)
  {
	GiftCode=	this.inputGiftCode.text;

	if(GiftCode.Equals(string.Empty)||GiftCode==null)
	{
		GameManager.GetInstance().AudioManager.AddSound("button_low");
		string info = GameManager.GetInstance().LanguageManager.GetLanguageByName("@activate_msg_0");
		
		GameManager.GetInstance().NGUIManager.CreateErrorBanner(info);
	}
	else
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		GameManager.GetInstance().FellowshipMananger.SendUseGiftCodeInfo(GiftCode);
		//使用礼品码接口
	}
   }	
	
  /// <summary>
    /// 获取使用邀请码的返回命令
    /// </summary>
	public void GetInviteAward(UseInvitCode inCode)
	{
		// FScon is set here because InviteAwardInfo reads useInviteCodeData from it. Calling
		// InviteAwardInfo before any GetInviteAward finds FScon unset.
		FScon=GameManager.GetInstance().UIControlManager.GetControl<FellowshipWindowControl>() as FellowshipWindowControl;
		int isSueccess=inCode.status;		
		// Status 0 shows a failure banner and 1 grants the tools; any other status does nothing.
		switch(isSueccess)
		{
		case 0:
			string info=GameManager.GetInstance().LanguageManager.GetLanguageByName("@activate_msg_1");
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(info);
			break;
		case 1:
			InviteAwardInfo();			
			break;
	
		}		
		
	}
	
	/// <summary>
    /// 获取使用礼品码返回的信息
    /// </summary>
	public void GetGiftAward(FellowshipGetGifCode getGiftCode)
	{
		// Unlike the invite path, the failure banner text comes from the reply's msg field, not
		// from a language key.
		int isSuccess = getGiftCode.status;
		string msg=getGiftCode.msg;
		if(isSuccess==0)
		{
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(msg);
		}
		
		else if(isSuccess==1)
		{
			//增加物品					
			int x=15;			
			// Status 1 adds four fixed tool ids and amounts: 15×3, 28×2, 18×12 and 334×1. The
			// AddTool results are not checked, so the success banner follows in every case.
			GameManager.GetInstance().WareHouseManager.AddTool(x,3);
			int y=28;			
			GameManager.GetInstance().WareHouseManager.AddTool(y,2);
			int z=18;			
			GameManager.GetInstance().WareHouseManager.AddTool(z,12);	
			int a=334;			
			GameManager.GetInstance().WareHouseManager.AddTool(a,1);
			
			string info=GameManager.GetInstance().LanguageManager.GetLanguageByName("@invite_scuess");	
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(info);
		}
	}
	
	/// <summary>
    /// 当输入邀请码成功后返回奖品的信息
    /// </summary>
	public void InviteAwardInfo()
	{
		// isOK turns false if any AddTool returns false, but the loop keeps adding the remaining
		// tools. The success banner shows only when every add succeeded; otherwise nothing is
		// shown.
		bool isOK=true;//是否加入游戏包裹成功
		foreach(AwardTool toolitem in FScon.useInviteCodeData.tools)
		{
			int id=toolitem.id;
			int count=toolitem.amount;
			if(GameManager.GetInstance().WareHouseManager.AddTool(id,count)==false)
			{
				isOK=false;
			}	
		}	
		if(isOK==true)
		{
			string info=GameManager.GetInstance().LanguageManager.GetLanguageByName("@invite_scuess");	
			GameManager.GetInstance().NGUIManager.CreateErrorBanner(info);
		}
	}	
}
