/*
 * Runs two dispatcher timers for a native tool tip: an initial timer whose interval is the global
 * tool tip delay in milliseconds, and a check timer firing every 50 ms. A null tip leaves both
 * timers null. Disposing stops both timers and frees the native tool rectangle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using Autodesk.AppFrameworkLegacyWrapper;

internal partial class TimerMgr : IDisposable
{
	public unsafe tagRECT* m_rcToolRelativeToWnd;

	public unsafe AdImpToolTip* m_pTip;

	public DispatcherTimer m_pInitialTimer;

	public DispatcherTimer m_pCheckTimer;

	public object m_content;

	public unsafe TimerMgr(AdImpToolTip* pTip)
	{
		if (pTip != null)
		{
			m_pTip = pTip;
			m_pInitialTimer = new DispatcherTimer();
			// The delay is read once here, so later SetToolTipDelay calls leave this timer
			// unchanged.
			TimeSpan interval = new TimeSpan(0, 0, 0, 0, (int)Module1.toolTipDelay);
			m_pInitialTimer.Interval = interval;
			m_pInitialTimer.Tick += new EventHandler(OnInitialTick);
			m_pCheckTimer = new DispatcherTimer();
			interval = new TimeSpan(0, 0, 0, 0, 50);
			m_pCheckTimer.Interval = interval;
			m_pCheckTimer.Tick += new EventHandler(OnCheckTick);
		}
	}

	private unsafe void destructor()
	{
		DisableAllTimer();
		Module1.delete((void*)m_rcToolRelativeToWnd);
		m_rcToolRelativeToWnd = null;
	}

	public virtual void DisableAllTimer()
	{
		DispatcherTimer pCheckTimer = m_pCheckTimer;
		if (pCheckTimer != null)
		{
			pCheckTimer.Stop();
		}
		DispatcherTimer pInitialTimer = m_pInitialTimer;
		if (pInitialTimer != null)
		{
			pInitialTimer.Stop();
		}
	}

	protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			DisableAllTimer();
			// Nulling after delete means a repeated Dispose passes null instead of the freed
			// pointer.
			Module1.delete((void*)m_rcToolRelativeToWnd);
			m_rcToolRelativeToWnd = null;
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}
