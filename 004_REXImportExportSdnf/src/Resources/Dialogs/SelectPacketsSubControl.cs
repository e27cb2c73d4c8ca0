/*
 * Shows one check box per importable SDNF packet: frames, curved members and grids. A click writes
 * the box's state straight into the shared dialog data. Refresh reads the choices back from that
 * data and enables only the boxes whose packet the loaded file holds.
 */
using System;
using System.Windows.Forms;
using REX.ImportExport.Sdnf.Resources.Strings;

namespace REX.ImportExport.Sdnf.Resources.Dialogs
{
    /// <summary>
    /// The packets panel: a check box for each packet that can be imported, enabled when the
    /// loaded file holds that packet.
    /// </summary>
    public class SelectPacketsSubControl : SdnfExtensionControl
    {
        private readonly CheckBox framesBox = new CheckBox { Text = Texts.packet10, AutoSize = true };
        private readonly CheckBox curvedBox = new CheckBox { Text = Texts.packet60, AutoSize = true };
        private readonly CheckBox gridsBox = new CheckBox { Text = Texts.packet50, AutoSize = true };

        public SelectPacketsSubControl()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { framesBox, curvedBox, gridsBox });
            Controls.Add(panel);
            // No extension yet means nowhere to store the choice, so the click changes only the
            // box.
            framesBox.CheckedChanged += (s, e) => { if (SdnfExtension != null) SdnfExtension.Dialogs.ImportFrames = framesBox.Checked; };
            curvedBox.CheckedChanged += (s, e) => { if (SdnfExtension != null) SdnfExtension.Dialogs.ImportCurvedMembers = curvedBox.Checked; };
            gridsBox.CheckedChanged += (s, e) => { if (SdnfExtension != null) SdnfExtension.Dialogs.ImportGrids = gridsBox.Checked; };
        }

        public override void Refresh()
        {
            base.Refresh();
            if (SdnfExtension == null)
                return;

            SdnfData data = SdnfExtension.Dialogs;
            // Setting Checked raises CheckedChanged when the value differs, and the handler then
            // writes the same value back.
            framesBox.Checked = data.ImportFrames;
            curvedBox.Checked = data.ImportCurvedMembers;
            gridsBox.Checked = data.ImportGrids;
            // A box for a missing packet is only disabled, so its Checked value and the stored
            // choice stay as they were.
            framesBox.Enabled = data.HasPacket("10");
            curvedBox.Enabled = data.HasPacket("60");
            gridsBox.Enabled = data.HasPacket("50");
        }
    }
}
