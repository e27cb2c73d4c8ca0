/*
 * Wraps a native verification handler pointer as an ITaskDialogVerificationHandler;
 * GetVerificationHandler returns the same pointer unchanged.
 */
using Autodesk.AppFrameworkLegacyWrapper;
using Autodesk.Internal.Windows;

internal partial class AdImpTaskDialogVerificationHandler : ITaskDialogVerificationHandler
{
	private unsafe AdTaskDialogVerificationHandler* mpVerificationHandler;

	public unsafe AdImpTaskDialogVerificationHandler(AdTaskDialogVerificationHandler* pVerification)
	{
		mpVerificationHandler = pVerification;
	}

	public unsafe AdTaskDialogVerificationHandler* GetVerificationHandler()
	{
		return mpVerificationHandler;
	}
}
