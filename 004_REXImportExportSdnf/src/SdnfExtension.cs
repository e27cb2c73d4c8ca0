/*
 * Specialises the steel import/export extension for SDNF. The constructor fills the base slots
 * with SDNF data and units, adds a separate SdnfData for dialog input and an empty XDocument, and
 * selects version 2.0 and import mode. OnInitialize attaches a Revit handler before base
 * initialisation when running in Revit. OnSetData copies the dialog choices into the working data
 * and converts its packets, and the dialog hooks add an SDNF sub-control to the layout. Typed
 * properties cast the base objects back to their SDNF types.
 */
using REX.ImportExport.Steel;
using REX.Common;
using REX.Geometry;
using REX.Foundation;
namespace REX.ImportExport.Sdnf
{
    public class SdnfExtension : SteelExtension
    {
        public SdnfExtension(REXApplication application)
            : base(application)
        {
            XDoc = new System.Xml.Linq.XDocument();
            // Dialogs and SteelData are separate instances, so dialog edits reach the working data
            // only through SetFrom in OnSetData.
            Dialogs = new SdnfData(this);
            SteelData = new SdnfData(this);
            SteelUnits = new SdnfUnits(this);
            SdnfVersionMode = SdnfVersion.SDNF_Version_2__0;
            SteelExtensionMode = ImportExportMode.Import;
        }

        public override bool OnInitialize()
        {
            // The product handler is needed by SteelExtension.OnInitialize, so it is made first.
            if (ThisContext.Product.Type == Autodesk.REX.Common.REXInterfaceType.Revit)
                ExtensionRef = new REX.ImportExport.Sdnf.Revit.SdnfExtensionRevit(this);
            return base.OnInitialize();
        }

        /// <summary>
        /// What the user chose in the dialog becomes the data to import.
        /// </summary>
        public override void OnSetData()
        {
            base.OnSetData();
            SdnfData.SetFrom(Dialogs);
            // Conversion works on the values just copied, so it must follow SetFrom.
            SdnfData.ConvertPackets();
        }

        public override void OnRun()
        {
            base.OnRun();
        }

        public SdnfData Dialogs { get; protected set; }

        public override bool Create()
        {
            return base.Create();
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void OnCreateDialogs()
        {
            base.OnCreateDialogs();
            SdnfSubControl = new Resources.Dialogs.SdnfSubControl(this);
        }

        public override void OnCreateLayout()
        {
            base.OnCreateLayout();
            // SdnfSubControl is assigned only in OnCreateDialogs, which therefore has to run
            // before this.
            Layout.AddControl(SdnfSubControl);
        }



        /// <summary>
        /// The casts throw InvalidCastException when the object has another runtime type.
        /// </summary>
        public REX.ImportExport.Sdnf.Revit.SdnfExtensionRevit SdnfExtensionRevit
        {
            get { return (REX.ImportExport.Sdnf.Revit.SdnfExtensionRevit)ExtensionRef; }
        }

        public SdnfData SdnfData
        {
            get { return (SdnfData)SteelData; }
        }

        public REX.ImportExport.Sdnf.Resources.Dialogs.SdnfSubControl SdnfSubControl { get; protected set; }

        public System.Xml.Linq.XDocument XDoc { get; set; }

        public SdnfUnits SdnfUnits
        {
            get { return (SdnfUnits)SteelUnits; }
        }

        public SdnfVersion SdnfVersionMode { get; set; }

        public enum SdnfVersion
        {
            SDNF_Version_2__0,
            SDNF_Version_3__0
        }
    }
}
