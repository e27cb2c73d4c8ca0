/*
 * Hosts a project-data panel and a packet-selection panel side by side, hands both the extension
 * and refreshes them together on load or refresh.
 */
using System;

namespace REX.ImportExport.Sdnf.Resources.Dialogs
{
    public partial class SdnfSubControl : SdnfExtensionControl
    {
        public SdnfSubControl()
        {
            InitializeComponent();
        }

        public SdnfSubControl(SdnfExtension extension)
            : base(extension)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates both panels and sets their
            // ThisExtension to null.
            projectDataSubControl.ThisExtension = extension;
            selectPacketsSubControl.ThisExtension = extension;
        }

        public override void Refresh()
        {
            base.Refresh();
            projectDataSubControl.Refresh();
            selectPacketsSubControl.Refresh();
        }

        private void SdnfSubControl_Load(object sender, EventArgs e)
        {
            Refresh();
        }
    }
}
