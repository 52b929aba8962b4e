/*
 * Keeps a registry of UI controls keyed by each control's name, filled through AddControl once
 * Initialize has created the dictionary. Lookups return the registered control or, failing that,
 * build a new instance by reflection from the type name without registering it. Dispose closes and
 * disposes each registered control, and each DestoryControl overload disposes one control and
 * drops it from the registry.
 */
using System;
using System.Collections.Generic;

public class UIControlManager : IDisposable, ManagerInterface
{
    private Dictionary<string, ControlBase> controls;

    public UIControlManager()
    {
    }

    public void Initialize()
    {
        controls = new Dictionary<string, ControlBase>();
    }
   
    public void Dispose()
    {
        if (controls != null
            && controls.Count > 0)
        {
            foreach (ControlBase control in controls.Values)
            {
                if (control != null)
                {
                    control.CloseWindow();
                    control.Dispose();
                }
                else
                {
                    controls.Remove(control.GetControlName());
                }
            }
            controls.Clear();

        }
    }

    /// <summary>
    /// A null control or an empty name throws; a name that is already registered makes
    /// Dictionary.Add throw.
    /// </summary>
    public void AddControl(ControlBase control)
    {
        if (control == null || string.IsNullOrEmpty(control.GetControlName()))
        {
            throw new Exception("the control name is null...");
        }
        controls.Add(control.GetControlName(), control);
    }

    /// <summary>
    /// An unknown name makes Type.GetType return null and Activator.CreateInstance throw; a type
    /// that doesn't derive from ControlBase comes back as null from the as cast.
    /// </summary>
    public ControlBase CreateControl(string controlName)
    {
        Type type = Type.GetType(controlName);
        return Activator.CreateInstance(type) as ControlBase;
    }

    public ControlBase CreateControl<T>()
    {
        ControlBase control = GetControl(typeof(T).ToString());
        if (control == null)
        {
            if (typeof(T).IsSubclassOf(typeof(ControlBase)))
            {
                Type type = typeof(T);
                control = Activator.CreateInstance(type) as ControlBase;
            }
            else
            {
                throw new Exception("the class " + typeof(T).ToString() + " is not subclass of ControlBase");
            }

        }
        return control;
    }

    /// <summary>
    /// Throws unless T derives from ControlBase; the lookup key is typeof(T).ToString(), the type's
    /// full name.
    /// </summary>
    public ControlBase GetControl<T>()
    {
        if (typeof(T).IsSubclassOf(typeof(ControlBase)))
        {
            return GetControl(typeof(T).ToString());
        }
        else
        {
            throw new Exception("the class " + typeof(T).ToString() + " is not subclass of ControlBase");
        }
    }
    /// <summary>
    /// On a miss this returns a fresh instance from CreateControl that is not added to the
    /// registry, so each miss builds another one.
    /// </summary>
    public ControlBase GetControl(string controlName)
    {
        if (controls.ContainsKey(controlName))
        {
            return controls[controlName];
        }
        return CreateControl(controlName);
    }

    public void DestoryControl(string controlName)
    {
        if (controls.ContainsKey(controlName))
        {
            controls[controlName].Dispose();
            controls.Remove(controlName);
        }
    }

    /// <summary>
    /// Removes by the control's own name and then disposes it; a control that was never registered
    /// is still disposed.
    /// </summary>
    public void DestoryControl(ControlBase control)
    {
        controls.Remove(control.GetControlName());
        control.Dispose();
    }
}
