/*
 * Attaches InfoCenter_SizeChanged to the InfoCenter toolbar's SizeChanged event and detaches it,
 * using mbActive so repeated calls neither double-subscribe nor double-unsubscribe.
 */
using System.Windows;
using Autodesk.AppFrameworkLegacyWrapper;
using Autodesk.Private.Windows.ToolBars;
using Autodesk.Windows;

public partial class InfoCenterEventHandler
{
	private unsafe IAdApplicationFrameService* mpAppFrameService;

	/// <summary>
	/// Becomes true only after a subscription succeeded, so if the toolbar was null a later add
	/// call can try again.
	/// </summary>
	private bool mbActive;

	public unsafe InfoCenterEventHandler(IAdApplicationFrameService* pAppFrameService)
	{
		mpAppFrameService = pAppFrameService;
		mbActive = false;
	}

	public void AddSizeChangedEvent()
	{
		if (!mbActive)
		{
			ToolBarControl infoCenterToolBar = ComponentManager.InfoCenterToolBar;
			if (infoCenterToolBar != null)
			{
				infoCenterToolBar.SizeChanged += new SizeChangedEventHandler(InfoCenter_SizeChanged);
				mbActive = true;
			}
		}
	}

	public void RemoveSizeChangedEvent()
	{
		if (mbActive)
		{
			ToolBarControl infoCenterToolBar = ComponentManager.InfoCenterToolBar;
			if (infoCenterToolBar != null)
			{
				infoCenterToolBar.SizeChanged -= new SizeChangedEventHandler(InfoCenter_SizeChanged);
				mbActive = false;
			}
		}
	}
}
