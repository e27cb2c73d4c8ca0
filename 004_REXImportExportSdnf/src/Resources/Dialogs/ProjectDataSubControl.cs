/*
 * Shows the file half of the SDNF import dialog: a row with the file path and a browse button,
 * then read-only rows for the header of the loaded file. Browsing picks a file and LoadFile passes
 * it to SdnfExtension.Dialogs.Load, which is shared with the other panels. The panels are then
 * refreshed. Refresh copies the path, the packet 00 texts and a length unit from that shared data
 * into the boxes.
 */
using System;
using System.Windows.Forms;
using REX.ImportExport.Sdnf.DB;
using REX.ImportExport.Sdnf.Resources.Strings;

namespace REX.ImportExport.Sdnf.Resources.Dialogs
{
    /// <summary>
    /// The file panel: the SDNF file to import, with a browse button, and the header of the
    /// loaded file (packet 00) with its length unit.
    /// </summary>
    public class ProjectDataSubControl : SdnfExtensionControl
    {
        /// <summary>
        /// Anchored left and right so it stretches with column 1, the only column with a percent
        /// width.
        /// </summary>
        private readonly TextBox fileBox = new TextBox { Anchor = AnchorStyles.Left | AnchorStyles.Right, ReadOnly = true };
        private readonly Button browseButton = new Button { Text = "...", Width = 30 };
        /// <summary>
        /// Assigned once in the constructor through AddField, so their row order is the order of
        /// those calls.
        /// </summary>
        private readonly TextBox firmBox, clientBox, structureBox, projectBox, designCodeBox, issueCodeBox, unitsBox;
        /// <summary>
        /// RowCount starts at 1 for the file row, and AddField adds one row per field.
        /// </summary>
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };

        public ProjectDataSubControl()
        {
            // Columns 0 and 2 fit the label and the button. Column 1 takes all the remaining
            // width.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.Controls.Add(new Label { Text = "SDNF", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            table.Controls.Add(fileBox, 1, 0);
            table.Controls.Add(browseButton, 2, 0);
            browseButton.Click += BrowseButton_Click;

            // Firm ends up in row 1 and units in row 7.
            firmBox = AddField(Texts.NameOfEngineeringFirm);
            clientBox = AddField(Texts.ClientId);
            structureBox = AddField(Texts.NameOfStructure);
            projectBox = AddField(Texts.NameOfProject);
            designCodeBox = AddField(Texts.DesignCode);
            issueCodeBox = AddField(Texts.IssueCode);
            unitsBox = AddField(Texts.nameOfUnitsIn);
            Controls.Add(table);
        }

        private TextBox AddField(string caption)
        {
            // The post-increment returns the old count. The first call gets row 1 and leaves
            // RowCount at 2.
            int row = table.RowCount++;
            TextBox box = new TextBox { Anchor = AnchorStyles.Left | AnchorStyles.Right, ReadOnly = true };
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(box, 1, row);
            // Spans columns 1 and 2, so field boxes line up with the path box and the button
            // together.
            table.SetColumnSpan(box, 2);
            return box;
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Filter takes description|pattern pairs joined by "|", so each resource text must
                // hold one whole pair.
                dialog.Filter = Texts.filter_sdnf_files + "|" + Texts.filter_s_files + "|" + Texts.filter_all_filers;
                // A cancelled dialog loads nothing. The dialog is disposed when the using block
                // ends.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    LoadFile(dialog.FileName);
            }
        }

        /// <summary>Reads the file into the dialog data and shows what it holds.</summary>
        public void LoadFile(string path)
        {
            // A failed load still leads to a refresh. Load has already set FilePath, so the path
            // box shows the file that was warned about.
            if (!SdnfExtension.Dialogs.Load(path))
                MessageBox.Show(this, path + " " + Texts.isImproperDot, Texts.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // When the extension has the SdnfSubControl, the refresh goes through it instead of
            // this panel alone.
            if (SdnfExtension.SdnfSubControl != null)
                SdnfExtension.SdnfSubControl.Refresh();
            else
                Refresh();
        }

        public override void Refresh()
        {
            base.Refresh();
            // Before the panel is attached to an extension, Refresh only repaints.
            if (SdnfExtension == null)
                return;

            SdnfData data = SdnfExtension.Dialogs;
            fileBox.Text = data.FilePath;
            firmBox.Text = data.Packet00.EngineerinFirmId;
            clientBox.Text = data.Packet00.ClientId;
            structureBox.Text = data.Packet00.StructureId;
            projectBox.Text = data.Packet00.ProjectId;
            designCodeBox.Text = data.Packet00.DesignCode;
            issueCodeBox.Text = data.Packet00.IssueCode;
            // Packet 10 wins when present: a file with only packet 60 shows the unit of packet 60.
            // With neither packet the box stays empty.
            LinearUnits units = data.HasPacket("10") ? data.Packet10.LinearUnit : data.Packet60.LinearUnit;
            unitsBox.Text = data.HasPacket("10") || data.HasPacket("60") ? units.ToString() : string.Empty;
        }
    }
}
