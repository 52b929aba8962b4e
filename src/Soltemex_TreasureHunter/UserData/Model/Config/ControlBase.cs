/*
 * Base for controllers that hook into global managers. Construction registers the network and UI
 * handlers and adds the control to UIControlManager, and Dispose removes the two handlers.
 */
using UnityEngine;
using System;

public class ControlBase : IDisposable, IControlBase
{
	#region define

	protected string WindowName;

	/// <summary>
	/// Read in Init during the base constructor and again in Dispose, so a subclass must set it
	/// before Init runs and must not change it afterwards, or handler removal will not match
	/// registration.
	/// </summary>
	protected bool NeedRecieveNetMessage = true;

	#endregion

	#region unity function

	/// <summary>
	/// Init is virtual and runs here, before any derived constructor body.
	/// </summary>
	public ControlBase()
	{
		Init();
	}

	#endregion

	#region public


	public virtual string GetControlName()
	{
		return null;
	}

	#endregion

	#region private

	protected virtual void Init()
	{
		if (NeedRecieveNetMessage)
		{
			GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(EventNetMessage);
		}
		GameManager.GetInstance().WindowEventManager.RegisterUIMessage(OnReciveUIEvent);
		GameManager.GetInstance().UIControlManager.AddControl(this);
	}

	protected virtual void EventNetMessage(NetRequestNode netNode, net_state state)
	{ }

	protected virtual void OnReciveUIEvent(NGUIMessage message)
	{ }

	public virtual void OpenWindow()
	{
	}

	public virtual void CloseWindow()
	{
	}
	public virtual void Dispose()
	{
		if (NeedRecieveNetMessage)
		{
			GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(EventNetMessage);
		}
		GameManager.GetInstance().WindowEventManager.UnRegisterUIMessage(OnReciveUIEvent);
	}
	#endregion
}
