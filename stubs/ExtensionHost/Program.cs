// Stand-in for the CAD host program: it opens a new in-memory document, lists its elements (the
// list's selection is the UI document's selection), and starts the extension named on its command
// line (assembly path and class name) through the framework's lifecycle.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.REX.Common;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using REX.Common;

namespace ExtensionHost
{
    public class HostForm : Form
    {
        private readonly UIDocument uiDocument = new UIDocument(new Document());
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly Type extensionType;

        public HostForm(Type extensionType)
        {
            this.extensionType = extensionType;
            Text = "Host - " + extensionType.Name;
            Width = 900;
            Height = 500;
            foreach (string column in new[] { "Kind", "Id", "Name / section", "Material", "Mark", "Start", "End" })
                list.Columns.Add(column, column == "Kind" || column == "Id" ? 90 : 130);
            list.SelectedIndexChanged += (s, e) =>
            {
                uiDocument.Selection.Elements.Clear();
                foreach (ListViewItem item in list.SelectedItems)
                    uiDocument.Selection.Elements.Insert((Element)item.Tag);
            };
            var start = new Button { Text = "Start " + extensionType.Name, Dock = DockStyle.Bottom, Height = 32 };
            start.Click += (s, e) => StartExtension();
            Controls.Add(list);
            Controls.Add(start);
            FillList();
        }

        public Document Document { get { return uiDocument.Document; } }

        private void StartExtension()
        {
            var application = new REXApplication(REXInterfaceType.Revit, new ExternalCommandData(new UIApplication(uiDocument)));
            REXFramework.Run(REXFramework.Create(extensionType, application), form => form.ShowDialog(this));
            FillList();
        }

        private void FillList()
        {
            list.Items.Clear();
            uiDocument.Selection.Elements.Clear();
            foreach (Element element in Document.Elements)
            {
                Curve curve = (element as FamilyInstance)?.Location.Curve ?? (element as Grid)?.Curve;
                Element material = Document.get_Element(element.Parameters.Cast<Parameter>()
                    .FirstOrDefault(p => p.Definition.ParameterGroup == BuiltInParameterGroup.PG_MATERIALS)?.AsElementId());
                string kind = element is FamilyInstance instance ? instance.StructuralType.ToString() : element.GetType().Name;
                list.Items.Add(new ListViewItem(new[]
                {
                    kind, element.Id.ToString(), element.Name, material?.Name ?? "",
                    element.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.AsString() ?? "",
                    curve?.GetEndPoint(0).ToString() ?? "", curve?.GetEndPoint(1).ToString() ?? "",
                }) { Tag = element });
            }
        }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ExtensionHost <extension assembly> <extension class>");
                return 2;
            }
            Type type = Assembly.LoadFrom(args[0]).GetType(args[1], true);
            Application.EnableVisualStyles();
            Application.Run(new HostForm(type));
            return 0;
        }
    }
}
