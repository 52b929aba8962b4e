/// <summary>
/// Login control that uses the RendaRex login window by setting WindowName in Init.
/// </summary>
public class RendaRexLoginControl : LoginControlBase
{    
    public RendaRexLoginControl() : base() { }    
    protected override void Init()
    {
        this.WindowName = "RendaRexLoginWindow";
        base.Init();
    }
}
