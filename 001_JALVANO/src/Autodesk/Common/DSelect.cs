namespace Autodesk.Common
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.Xml.Linq;

	/// <summary>
	/// The formula picker: it reads the categories file (CfgXmlPath: Categories with Category
	/// elements holding Formula elements, each with a Code and a Name), shows the categories and
	/// their formulas, and gives the chosen formula's code.
	/// </summary>
	[ComVisible(false)]
	public class DSelect : Form
	{
		private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
		private readonly Label description = new Label { Dock = DockStyle.Bottom, Height = 36 };
		private readonly Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
		private readonly Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

		public DSelect()
		{
			Text = "ROS";
			ClientSize = new Size(360, 320);
			StartPosition = FormStartPosition.CenterScreen;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(tree);
			Controls.Add(description);
			Controls.Add(buttons);
			tree.AfterSelect += (s, e) =>
			{
				chosen = (string)e.Node.Tag;
				ok.Enabled = chosen != null;
				description.Text = e.Node.ToolTipText;
			};
			tree.NodeMouseDoubleClick += (s, e) => { if (e.Node.Tag != null) ok.PerformClick(); };
		}

		private string chosen;

		public int Language { get; set; }
		public string CfgXmlPath { get; set; }
		public string ParentHelpFile { get; set; }

		/// <summary>Shows the picker; the code of the chosen formula, or null when cancelled.</summary>
		public string Selection
		{
			get
			{
				tree.Nodes.Clear();
				if (CfgXmlPath != null && File.Exists(CfgXmlPath))
				{
					foreach (XElement category in XDocument.Load(CfgXmlPath).Root.Elements("Category"))
					{
						TreeNode node = tree.Nodes.Add((string)category.Attribute("Name"));
						foreach (XElement formula in category.Elements("Formula"))
							node.Nodes.Add(new TreeNode((string)formula.Attribute("Name")) { Tag = (string)formula.Attribute("Code"), ToolTipText = (string)formula.Attribute("Description") });
					}
				}
				tree.ExpandAll();
				chosen = null;
				ok.Enabled = false;
				return ShowDialog() == DialogResult.OK ? chosen : null;
			}
		}
	}
}
