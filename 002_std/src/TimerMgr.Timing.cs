using System;
using System.Runtime.InteropServices;

internal partial class TimerMgr
{
	/// <summary>Starts the initial delay for a tip with this content over this area of the window.</summary>
	public unsafe void Start(object content, tagRECT* pRect)
	{
		DisableAllTimer();
		m_content = content;
		Module1.delete((void*)m_rcToolRelativeToWnd);
		m_rcToolRelativeToWnd = null;
		if (pRect != null)
		{
			m_rcToolRelativeToWnd = (tagRECT*)Module1.@new(16);
			for (int i = 0; i < 4; i++)
				((int*)m_rcToolRelativeToWnd)[i] = ((int*)pRect)[i];
		}
		if (m_pInitialTimer != null)
			m_pInitialTimer.Start();
	}

	/// <summary>The delay is over: the tip shows its content, and the check timer watches it.</summary>
	private unsafe void OnInitialTick(object sender, EventArgs e)
	{
		m_pInitialTimer.Stop();
		Module1.ShowContent(m_pTip, m_content);
		m_pCheckTimer.Start();
	}

	/// <summary>Once the tip is closed, the timers stop.</summary>
	private unsafe void OnCheckTick(object sender, EventArgs e)
	{
		if (Module1.IsToolTipOpen(m_pTip) == 0)
			DisableAllTimer();
	}
}
