using System.Windows;

public partial class InfoCenterEventHandler
{
	/// <summary>The InfoCenter toolbar changed size: the frame lays itself out again.</summary>
	private void InfoCenter_SizeChanged(object sender, SizeChangedEventArgs e)
	{
		Module1.OnRibbonLayoutChanged();
	}
}
