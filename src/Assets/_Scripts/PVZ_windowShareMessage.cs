/*
 * Builds a share text from a type id and an optional plant name, and sends it to WeiBo or WeiXin
 * through Android_SDK_Manager. ShowShareMessageWindow stores the type id and plant name in static
 * fields. An instance's Start later finds its child widgets by name, wires the button clicks in
 * Init, then fills the input with the message rebuilt from those same statics. Both buttons send
 * whatever text the input holds at click time, so any edits by the player are what gets pushed.
 */
using UnityEngine;
using System;
using LitJson;

public class PVZ_windowShareMessage : NGUI_windowBase
{
	private UITexture playerHeadImage;						//角色头像
	private UIInput shareMessage;							//发送的语句
	private UIButton shareWeiBo;							//发送到微博
	private UIButton shareWeiXin;							//发送到微信
	
	/// <summary>
	/// Static, so values set by ShowShareMessageWindow are seen by every instance and read again in
	/// SetShareMessage and the click handlers.
	/// </summary>
	private static int messageTypeId = 0;					//发送的类型
	private static string replacePlantName;					//替换发送语句的内容
	
	/// <summary>
	/// 获取子界面组件元素
	/// </summary>
	/// <returns>The NGU i_part.</returns>
	/// <param name="root">Root.</param>
	/// <param name="name">Name.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	private T GetNGUIPart<T> (Transform root, string name) where T:Component
	{
		// With no root, the search runs under the scene's UIRoot instead.
		if(root == null)
		{
			var parentRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
			if (parentRoot != null) {
				root = parentRoot.transform;
			}
		}

		// GetComponentsInChildren also checks root itself; the first component whose GameObject
		// name equals name wins, and null is returned if none match.
		foreach (T part in root.GetComponentsInChildren<T>()) {
			if(part.name == name)return part;
		}
		return null;
	}

    protected override void Start()
    {
		playerHeadImage = GetNGUIPart<UITexture> (this.transform, "PlayerHeadImage");
		shareMessage = GetNGUIPart<UIInput> (this.transform, "ShowMessageRoot");
		shareWeiBo = GetNGUIPart<UIButton> (this.transform, "WeiBoButton");
		shareWeiXin = GetNGUIPart<UIButton> (this.transform, "WeiXinButton");
		// Init must run after the lookups above, since it only wires listeners for widgets that
		// were found.
		Init ();
        base.Start();
		SetShareMessage ();
    }
	
	private void Init()
	{
		if (shareWeiBo != null)
		{
			UIEventListener.Get (shareWeiBo.gameObject).onClick = delegate(GameObject go) {
				if(shareMessage != null)
				{
					Android_SDK_Manager.PushMessageToWeiXinOrWeiBo(messageTypeId, shareMessage.text, true);
				}
			};
		}
		
		if (shareWeiXin != null)
		{
			UIEventListener.Get (shareWeiXin.gameObject).onClick = delegate(GameObject go) {
				if(shareMessage != null)
				{
					Android_SDK_Manager.PushMessageToWeiXinOrWeiBo(messageTypeId, shareMessage.text, false);
				}
			};
		}
		
		if (shareMessage != null)
		{
			shareMessage.activeColor = Color.black;
			
			UIEventListener.Get (shareMessage.gameObject).onClick = delegate(GameObject go) {
				shareMessage.activeColor = Color.black;
				shareMessage.label.color = Color.black;
			};
		}
		
		if(playerHeadImage != null)
		{
			// Copies the material so changes to it affect only this texture; with no main texture
			// the head image is hidden.
			playerHeadImage.material = new Material(playerHeadImage.material);
			if(playerHeadImage.material.mainTexture == null)
			{
				playerHeadImage.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 调用显示分享界面的方法
	/// </summary>
	/// <param name="typeId">Type identifier.</param>
	/// <param name="plantName">Plant name.</param>
	public static void ShowShareMessageWindow(int typeId, string plantName = "")
	{
		string reward = string.Empty;
		string upReward = string.Empty;
		
		messageTypeId = typeId;
		replacePlantName = plantName;
		// Same call as SetShareMessage, but the result is pushed right away with the true flag the
		// WeiBo button uses, and no input is filled.
		string showMessage = Android_SDK_Manager.GetPushMessage(messageTypeId, ref reward, ref upReward, null, replacePlantName, false);
		pvz_monobase.print(showMessage);
		Android_SDK_Manager.PushMessageToWeiXinOrWeiBo(messageTypeId, showMessage, true);
	}
	
	private void SetShareMessage()
	{
		string reward = string.Empty;
		string upReward = string.Empty;
		
		string showMessage = Android_SDK_Manager.GetPushMessage(messageTypeId, ref reward, ref upReward, null, replacePlantName, false);
		if(shareMessage != null)
		{
			shareMessage.text = showMessage;
			shareMessage.label.color = Color.black;
		}
	}
}
