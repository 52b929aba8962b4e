/// <summary>
/// Callback interface whose single method receives an ActionEvent when notified.
/// </summary>
public interface ActionListener {
	
		void action(ActionEvent e);

}
