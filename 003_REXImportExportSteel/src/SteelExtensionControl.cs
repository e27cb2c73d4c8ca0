/*
 * A Windows Forms control for the steel extension that, when it is loaded without an extension,
 * takes the extension of the REXExtensionForm hosting it.
 */
namespace REX.ImportExport.Steel
{
    using REX.Common;
    using System;

    public class SteelExtensionControl : REXExtensionControl, ISteelExtensionObject
    {
        public SteelExtensionControl()
        {
        }

        public SteelExtensionControl(SteelExtension extension)
            : base(extension)
        {
        }

		#region Overrides

		protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (this.ThisExtension == null)
            {
                // FindForm yields null when the control is not yet on a form, and the as cast
                // yields null for other form types; either way the extension stays unset.
                var extensionForm = (this.FindForm() as REXExtensionForm);
                if (extensionForm != null)
                    this.ThisExtension = extensionForm.ThisExtension;
            }
        }

        #endregion

        public SteelExtension SteelExtension
        {
            // Throws InvalidCastException if the extension is not a SteelExtension.
            get => (SteelExtension)this.ThisExtension;
        }
    }
}
