/// <summary>
/// Controller that runs the base open step, then opens the PlantDetailWin window through the NGUI
/// manager and keeps it in plantDetailWin; its control name is its runtime type name.
/// </summary>
public class PlantDetailWinControl : ControlBase
{
	public PlantDetailWin plantDetailWin;

    public PlantDetailWinControl()
    {
    }
	
	public override string GetControlName ()
	{
		return this.GetType ().ToString ();
	}

    public override void OpenWindow()
    {
        base.OpenWindow();
       plantDetailWin=GameManager.GetInstance().NGUIManager.OpenWindow<PlantDetailWin>("PlantDetailWin");

    }
}
