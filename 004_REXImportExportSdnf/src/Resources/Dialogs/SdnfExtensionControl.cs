/*
 * Control for the SDNF extension that reuses the steel import/export control and adds a typed view
 * of the extension it was built with.
 */
using REX.Common;
using REX.Foundation;
using REX.ImportExport.Steel;
using System.Windows.Forms;

namespace REX.ImportExport.Sdnf.Resources.Dialogs
{
    public class SdnfExtensionControl : SteelExtensionControl, ISdnfExtensionObject, IREXThisExtension
    {
        public SdnfExtensionControl()
            : base()
        {
        }

        public SdnfExtensionControl(SdnfExtension extension)
            : base(extension)
        {
        }

        /// <summary>
        /// A plain cast: if ThisExtension is another type this throws InvalidCastException, and if
        /// it is null this returns null.
        /// </summary>
        public SdnfExtension SdnfExtension { get { return (SdnfExtension) this.ThisExtension; } }        
    }
}
