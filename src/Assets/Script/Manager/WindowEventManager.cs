/*
 * Keeps a list of callbacks and passes each dispatched NGUIMessage to every registered callback in
 * the order it was registered. Initialize and Dispose do nothing, so the list lives as long as the
 * manager does.
 */
using System.Collections.Generic;
using System;


public class NGUIMessage
{
    public string SourceWindowName;
    public message_type windowMessageType;
    public object ExtralMessage;
}

public class WindowEventManager:IDisposable,ManagerInterface
{

    List<UIEventMessageHandle> uiEventHandles = new List<UIEventMessageHandle>();
    public WindowEventManager()
    {
    }

    public void Initialize()
    {
    }

    public void Dispose()
    {
    }

    public void DispatchMessage(NGUIMessage uiMessage)
    {
        OnReceiveUIMessage(uiMessage);
    }


    private void OnReceiveUIMessage(NGUIMessage uiMessage)
    {
        if (uiEventHandles != null)
        {
            // The loop runs over an array copy, so a handler can register or unregister during
            // dispatch without breaking the enumeration. A change made that way takes effect from
            // the next message.
            foreach(UIEventMessageHandle uiMessageHandle in uiEventHandles.ToArray())
            {
                uiMessageHandle(uiMessage);
            }
        }
    }


    public void RegisterUIMessage(UIEventMessageHandle OnRecieveUIMessageHandle)
    {
        if (uiEventHandles == null)
        {
            uiEventHandles = new List<UIEventMessageHandle>();
        }
        // Duplicates are allowed: a handler added twice is called twice for each message.
        uiEventHandles.Add(OnRecieveUIMessageHandle);
    }

    public void UnRegisterUIMessage(UIEventMessageHandle OnRecieveUIMessageHandle)
    {
        lock (uiEventHandles)
        {
            // List.Remove takes out only the first matching entry, so a handler registered twice
            // needs two calls to stop receiving.
            if (uiEventHandles.Contains(OnRecieveUIMessageHandle))
            {
            	uiEventHandles.Remove(OnRecieveUIMessageHandle);
            }
        }
    }
}
