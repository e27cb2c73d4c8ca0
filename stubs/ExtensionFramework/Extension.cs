// Stand-in for the extension framework's core (REX.Common): the extension base class with the
// calls the framework makes on it, the objects and data that belong to an extension, and its
// WinForms bases.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Autodesk.REX.Common;

namespace REX.Common
{
    public interface IREXThisExtension
    {
        REXExtension ThisExtension { get; }
    }

    /// <summary>The calls an extension forwards to its product handler.</summary>
    public interface IREXExtension
    {
        bool OnInitialize();
        void OnCreate();
        void OnRun();
        void OnCreateDialogs();
        void OnCreateLayout();
        void OnSetDialogs();
        void OnSetData();
        bool OnClear(out bool Implemented);
        bool OnCanRun();
        void OnShowResults();
        bool OnCanClose(REXCanCloseType Type);
        void OnClose();
        void OnActivateLayout(REXLayoutItem LItem, bool Activate);
        void OnErrorSelected(REXErrorsEventArgs e);
        void OnPreferencesChanged();
        string OnGetText(string Name);
        object OnCommand(ref REXCommand CommandStruct);
        object OnEvent(ref REXEvent EventStruct);
    }

    /// <summary>The host program's token that the framework hands to a new extension: the product and its command data.</summary>
    public class REXApplication
    {
        public REXApplication(REXInterfaceType product, Autodesk.Revit.UI.ExternalCommandData commandData)
        {
            Context = new REXContext();
            Context.Product.Type = product;
            Context.Engine.Preferences = new REXPreferences();
            CommandData = commandData;
        }

        public REXContext Context { get; }
        public Autodesk.Revit.UI.ExternalCommandData CommandData { get; }
    }

    public abstract class REXExtension
    {
        protected REXExtension(REXApplication application)
        {
            Context = application.Context;
            Revit = new REXRevit(this, application.CommandData);
            Units = new REXUnits();
            DFM = new DFM.REXDFM();
        }

        public REXContext Context { get; }
        public REXContext ThisContext { get { return Context; } }
        public REXPreferences Preferences { get { return Context.Engine.Preferences as REXPreferences; } }
        public REXRevit Revit { get; }
        public REXUnits Units { get; }
        public DFM.REXDFM DFM { get; }
        public REXLayout Layout { get; } = new REXLayout();

        /// <summary>Set by <see cref="Close"/>: the framework runs no further step of a closed extension.</summary>
        public bool IsClosed { get; private set; }

        /// <summary>The window the framework shows the extension in, once shown.</summary>
        internal Form Window { get; set; }

        public virtual REXData GetData() { return null; }

        public virtual bool OnInitialize() { return true; }
        public virtual void OnCreate() { }
        public virtual bool Create() { return true; }
        public virtual void Setup() { }
        public virtual void OnRun() { }
        public virtual void OnCreateDialogs() { }
        public virtual void OnCreateLayout() { }
        public virtual void OnSetDialogs() { }
        public virtual void OnSetData() { }
        public virtual bool OnDataLoad() { return true; }
        public virtual void OnDataLoaded(bool Result) { }
        public virtual bool OnDataSave() { return true; }
        public virtual void OnDataSaved(bool Result) { }
        public virtual bool OnClear(out bool Implemented) { Implemented = false; return true; }
        public virtual bool OnLoadTemplate() { return true; }
        public virtual bool OnSaveTemplate() { return true; }
        public virtual bool OnCanRun() { return true; }
        public virtual void OnShowResults() { }
        public virtual bool OnCanClose(REXCanCloseType Type) { return true; }
        public virtual void OnClose() { }
        public virtual void OnActivateLayout(REXLayoutItem LItem, bool Activate) { }
        public virtual void OnErrorSelected(REXErrorsEventArgs e) { }
        public virtual void OnPreferencesChanged() { }
        public virtual string OnGetText(string Name) { return null; }
        public virtual object OnCommand(ref REXCommand CommandStruct) { return null; }
        public virtual object OnEvent(ref REXEvent EventStruct) { return null; }
        public virtual object Command(ref REXCommand CommandStruct) { return OnCommand(ref CommandStruct); }
        public virtual object Event(ref REXEvent EventStruct) { return OnEvent(ref EventStruct); }

        /// <summary>Closes the extension: its window closes and the framework stops its lifecycle.</summary>
        public void Close()
        {
            if (IsClosed)
                return;
            IsClosed = true;
            if (Window != null && Window.Visible)
                Window.Close();
            OnClose();
        }

        /// <summary>The owner window for the extension's message boxes.</summary>
        public IWin32Window GetWindowForParent()
        {
            return Window != null && Window.Visible ? Window : null;
        }
    }

    public class REXExtensionObject : IREXThisExtension
    {
        public REXExtensionObject(REXExtension extension) { ThisExtension = extension; }

        public REXExtension ThisExtension { get; }
        public REXContext ThisContext { get { return ThisExtension.Context; } }
    }

    public abstract class REXData
    {
        protected REXData(REXExtension extension) { ThisExtension = extension; }

        public REXExtension ThisExtension { get; }
        public int VersionCurrent { get; set; }

        protected virtual void OnSetDefaults(REXUnitsSystemType unitsSystem) { }
        protected virtual bool OnSave(ref BinaryWriter writer) { return true; }
        protected virtual bool OnLoad(ref BinaryReader reader) { return true; }
        protected virtual bool OnSave(ref Stream stream, ref IFormatter formatter) { return true; }
        protected virtual bool OnLoad(ref Stream stream, ref IFormatter formatter) { return true; }

        /// <summary>Writes the data with a binary formatter, as the framework stores it on a host element.</summary>
        internal byte[] Save()
        {
            using (var memory = new MemoryStream())
            {
                Stream stream = memory;
                IFormatter formatter = new BinaryFormatter();
                if (!OnSave(ref stream, ref formatter))
                    return null;
                return memory.ToArray();
            }
        }

        internal bool Load(byte[] bytes)
        {
            using (var memory = new MemoryStream(bytes))
            {
                Stream stream = memory;
                IFormatter formatter = new BinaryFormatter();
                return OnLoad(ref stream, ref formatter);
            }
        }
    }

    public class REXExtensionControl : UserControl, IREXThisExtension
    {
        public REXExtensionControl() { }
        public REXExtensionControl(REXExtension extension) { ThisExtension = extension; }

        public REXExtension ThisExtension { get; set; }
    }

    /// <summary>The framework's window of an extension: its layout's controls above OK and Cancel.</summary>
    public class REXExtensionForm : Form
    {
        public REXExtensionForm() { }

        public REXExtensionForm(REXExtension extension)
        {
            ThisExtension = extension;
            Text = extension.GetType().Name;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            var content = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            int width = 300, height = 0;
            foreach (Control control in extension.Layout.Controls)
            {
                width = Math.Max(width, control.Width);
                height += control.Height;
                control.Dock = DockStyle.Top;
                content.Controls.Add(control);
            }
            ClientSize = new System.Drawing.Size(width, height + buttons.Height);
            Controls.Add(content);
            Controls.Add(buttons);
        }

        public REXExtension ThisExtension { get; set; }
    }

    /// <summary>The controls an extension places in the framework's window.</summary>
    public class REXLayout
    {
        private readonly System.Collections.Generic.List<Control> controls = new System.Collections.Generic.List<Control>();

        public System.Collections.Generic.IReadOnlyList<Control> Controls { get { return controls; } }

        public void AddControl(Control control) { controls.Add(control); }
    }
}

namespace REX.Common.DFM
{
    /// <summary>The framework's dialog/form manager: brackets a change of the parameters the dialogs show.</summary>
    public class REXDFM
    {
        public void BeforeParamsChange() { }
        public void AfterParamsChange() { }
    }
}
