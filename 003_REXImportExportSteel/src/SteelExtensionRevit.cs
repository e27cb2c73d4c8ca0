/*
 * Connects a steel import/export extension to Revit. The constructor finds the folders of the
 * regional section and material catalogs and creates the family converter. OnRun and OnClear
 * remove Revit elements left by an earlier import. MapFamilies and MapMaterials work the same way:
 * they load temporary or existing Revit elements into the converter's ContentMapper dialog
 * settings, open the mapping dialog, read back one mapping per name, and then empty those shared
 * settings so the next mapping call starts clean. Mapping results are held through the
 * BeamFamilies, ColumnFamilies and MaterialDescriptions properties, which this class only exposes
 * and never fills itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.REX.Common;
using REX.Common;
using REX.ContentGenerator;
using REX.ContentGenerator.Families;
using REX.ContentGenerator.Converters;
using REX.Geometry;


namespace REX.ImportExport.Steel
{
    public class SteelExtensionRevit : SteelExtensionObject, ISteelExtension
    {     
        #region Fields

        /// <summary>
        /// Folder of the first section database in the regional settings, or an empty string when
        /// none was found.
        /// </summary>
        private string dbDirectorySections;
        private string dbDirectoryMaterials;
        /// <summary>
        /// These stay null until a caller assigns them through their setters. Nothing in this class
        /// writes them otherwise.
        /// </summary>
        private IDictionary<string, REXFamilyType_Material> materialDescriptions = null;
        private IDictionary<string, REXFamilyType> beamFamilies = null;
        private IDictionary<string, REXFamilyType> columnFamilies = null;
        #endregion


        #region Constructors

        /// <summary>
        /// If the preferences object is not an IREXPreferences2, no catalog is searched and both
        /// directories stay empty.
        /// </summary>
        public SteelExtensionRevit(SteelExtension extension)
            : base(extension)
        {
            IREXPreferences2 preferences2 = this.ThisExtension.Context.Engine.Preferences as IREXPreferences2;
            string directorySections = string.Empty;
            string directoryMaterials = string.Empty;
            if (preferences2 != null)
            {
                // Only the first database of each catalog is used. GetDirectoryName drops its file
                // name and keeps the containing folder.
                if (preferences2.RegionalSettings.Catalogues[REXCatalogues.KnownNames.Sections].Databases.Count > 0)
                {
                    directorySections =
                       Path.GetDirectoryName(preferences2.RegionalSettings.
                       Catalogues[REXCatalogues.KnownNames.Sections].Databases[0].FullPath);
                }
                if (preferences2.RegionalSettings.Catalogues[REXCatalogues.KnownNames.Materials].Databases.Count > 0)
                {
                    directoryMaterials =
                      Path.GetDirectoryName(preferences2.RegionalSettings.
                      Catalogues[REXCatalogues.KnownNames.Materials].Databases[0].FullPath);
                }

            }
            // A missing folder shows an error and asks the extension to close, but the constructor
            // still continues: the empty strings are stored and the converter is created.
            if (directorySections == string.Empty || directoryMaterials == string.Empty)
            {
                MessageBox.Show(Resources.Strings.Texts.unableFindDatabaseFile + ".", Resources.Strings.Texts.Error);
                this.ThisExtension.Close();
            }
            this.dbDirectorySections = directorySections;
            this.dbDirectoryMaterials = directoryMaterials;

            // OnCreate builds a new converter the same way and replaces this one.
            this.FamilyConverterRevit =
                   new RVTFamilyConverter(this.SteelExtension.Revit.CommandData(), true);
        }

        #endregion

        #region IREXExtension Members

        public virtual void OnActivateLayout(REXLayoutItem LItem, bool Activate) { }
        public virtual bool OnCanActivateLayout(REXLayoutItem LItem) { return true; }
        public virtual bool OnCanClose(REXCanCloseType Type) { return true; }
        public virtual bool OnCanClose() { return true; }
        public virtual bool OnCanRun() { return true; }
        /// <summary>
        /// Sets Implemented to true on every path. Returns false when there is no product, no host,
        /// or no data of type SteelDataSerializable. Otherwise it returns true after deleting every
        /// element recorded for the frame and grid members.
        /// </summary>
        public virtual bool OnClear(out bool Implemented)
        {
            Implemented = true;
            if (SteelExtension.SteelExtensionProduct != null && SteelExtension.SteelExtensionProduct.Host != null)
            {
                // Stored data is read back from the host, which is the active document's
                // ProjectInformation (see Host).
                SteelDataSerializable steelData =
                    SteelExtension.LoadFromHost(SteelExtension.SteelExtensionProduct.Host) as SteelDataSerializable;
                if (steelData != null)
                {
                    foreach (SteelMemberFrame frame in steelData.SteelFrameMembers)
                    {                        
                        // Each member's product must be a SteelMemberRevit. The stored id is
                        // wrapped in a new ElementId before deletion.
                        Document.Delete(
                            new ElementId(((SteelMemberRevit)frame.SteelMemberProduct).ElementId));
                    }
                    foreach (SteelGridMember grid in steelData.SteelGridMembers)
                    {
                        Document.Delete(
                            new ElementId(((SteelMemberRevit)grid.SteelMemberProduct).ElementId));
                    }
                    return true;
                }
            }
            return false;
        }
        public virtual void OnClose() { }
        public virtual object OnCommand(ref REXCommand CommandStruct) { return CommandStruct; }

        public virtual void OnCreate() 
        {
            FamilyConverterRevit =
                    new RVTFamilyConverter(this.SteelExtension.Revit.CommandData(), true);
        }
        public virtual void OnCreateDialogs() { }
        public virtual void OnCreateLayout() { }
        public virtual bool OnDataLoad() { return true; }
        public virtual void OnDataLoaded(bool Result) { }
        public virtual bool OnDataSave() { return true; }
        public virtual void OnDataSaved(bool Result) { }
        public virtual void OnErrorSelected(REXErrorsEventArgs e) { }
        public virtual object OnEvent(ref REXEvent EventStruct) { return EventStruct; }
        public virtual string OnGetExtensionName(REXExtensionNameContext nameContext) { return string.Empty; }
        public virtual void OnRegionalSettingsChanged() { }
        public virtual void OnSetContext(REXContext context) { }
        #endregion
        #region ISteelExtension Members
        /// <summary>
        /// Wraps the extension's current SteelData in a new serializable container.
        /// </summary>
        public virtual SteelDataSerializable CreateNewDataSerializable()
        {
            return new SteelDataSerializable(this.SteelExtension.SteelData);
        }

        public virtual string OnGetText(string Name) { return Name; }
        public virtual bool OnInitialize() { return true; }
        public virtual bool OnLoadTemplate() { return true; }
        public virtual void OnPreferencesChanged() { }
        /// <summary>
        /// Acts only in Import mode when elements are selected in the active UI document. On OK it
        /// runs the clear through ThisExtension; on any other answer it closes the extension.
        /// </summary>
        public virtual void OnRun()
        {
            if (ThisExtension.Revit.ActiveUIDocument.Selection.Elements.Size > 0 &&
                this.SteelExtension.SteelExtensionMode == SteelExtension.ImportExportMode.Import)
            {
                DialogResult result =  MessageBox.Show(ThisExtension.GetWindowForParent(), Resources.Strings.Texts.ObjectsWillBeDeleted, 
                            Resources.Strings.Texts.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.OK)
                {
                    // The Implemented flag returned by the clear is not used.
                    bool useless;
                    ThisExtension.OnClear(out useless);
                }
                else { ThisExtension.Close(); }
            }
        }
        public virtual bool OnSaveTemplate() { return true; }
        public virtual void OnSetData() { }
        public virtual void OnSetDialogs() { }
        public virtual void OnShowResults() { }
        public virtual void OnUpdateDialogs() { }

        /// <summary>
        ///  return a Dictionary where key is the name of an element of SteelData 
        ///  (parameter name is more intuitiv but I stay consistent with steeldata),
        ///  the value is the family to create or an existing ElementType (supported converter)
        /// </summary>
        /// <param name="names"></param>
        /// <returns>dictionary</returns>
        public virtual IDictionary<string, REXFamilyType> MapFamilies(IEnumerable<string> names)
        {
            // Unmapped names get no entry, so the result can be smaller than the input, or empty.
            Dictionary<string, REXFamilyType> dico = new Dictionary<string, REXFamilyType>();

            // The first structural framing type in the project is used as a template. It is
            // duplicated once per name so each name becomes an element the dialog can map.
            FamilySymbol genericProfil = new FilteredElementCollector(Document)
                .WhereElementIsElementType()
                .OfClass(typeof(FamilySymbol))
                .OfCategory(BuiltInCategory.OST_StructuralFraming)
                .ToElements()
                .OfType<FamilySymbol>()
                .FirstOrDefault();
            // With no framing family in the project, the generic beam family is loaded from the
            // common catalog for the running engine's major version. If that file is missing, the
            // search below still returns null and no profile can be mapped.
            if (genericProfil == null)
            {
                REXEnvironment env = new REXEnvironment();
                string major = new Version(env.GetEngineVersion()).Major.ToString();
                env = new REXEnvironment(major);
                string path = Path.GetFullPath(env.GetPath(REXEnvironment.PathType.CommonCatalog)) +
                    @"Shared\AREXContentGenerator\Configuration\Families\Profiles\Beam.rfa";
                if (File.Exists(path)) { Document.LoadFamily(path); }
                genericProfil = new FilteredElementCollector(Document)
                .WhereElementIsElementType()
                .OfClass(typeof(FamilySymbol))
                .OfCategory(BuiltInCategory.OST_StructuralFraming)
                .ToElements()
                .OfType<FamilySymbol>()
                .FirstOrDefault();
                // Without a template, nothing can be duplicated, so an empty dictionary is
                // returned.
                if (genericProfil == null)
                    return dico;
            }
            List<FamilySymbol> typesTmp = new List<FamilySymbol>();
            FamilySymbol fs;
            foreach (string name in names)
            {
                // Each duplicate carries the requested name. This is what later lets type.Name
                // serve as the result key.
                fs = (FamilySymbol)genericProfil.Duplicate(name);
                typesTmp.Add(fs);
                FamilyConverterRevit.ContentMapper.DialogSettings.SectionSettings.Elements.Add(fs);
            }
            // The dialog is set up for sections only and requires every element to be mapped
            // before leaving. Material and rebar panes are hidden and adding material databases is
            // switched off.
            FamilyConverterRevit.ContentMapper.DialogSettings.CheckIfAllMappedBeforeLeave = true;
            FamilyConverterRevit.ContentMapper.DialogSettings.NotAllMappedText = Resources.Strings.Texts.NotAllElementsMapped;
            FamilyConverterRevit.ContentMapper.DialogSettings.SectionSettings.Visible = true;
            FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.Visible = false;
            FamilyConverterRevit.ContentMapper.DialogSettings.RebarTypeSettings.Visible = false;
            FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.SetDefaultsForUnknown = false;
            FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.AllowToAddDatabases = false;
            FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.AddMappedDatabases = false;
            // Only the section database that the regional settings select for the region is
            // offered.
            FamilyConverterRevit.ContentMapper.DialogSettings.SectionSettings.Databases.Add(
                 this.ThisExtension.Preferences.PreferencesBase2.RegionalSettings.Catalogues[REXCatalogues.KnownNames.Sections].Databases.GetSelectedByRegionOne().Name);

            FamilyConverterRevit.ContentMapper.SetDefaults(
                ThisExtension.Preferences.PreferencesBase2.RegionalSettings, ECategoryType.Section);

            REXContext context = this.ThisContext;
            // Mappings are read after the dialog returns, by asking the mapper about each
            // temporary type.
            FamilyConverterRevit.ContentMapper.LaunchMapDialog(ref context);
            REXFamilyType map;
            foreach (FamilySymbol type in typesTmp)
            {
                // The key is the duplicate's name, which equals the input name it was created for.
                map = (REXFamilyType)FamilyConverterRevit.ContentMapper.GetMapElement(type, ECategoryType.Section);
                if (map != null)
                {
                    dico.Add(type.Name, map);
                }
            }
            // The dialog settings are shared with MapMaterials. Emptying them here keeps these
            // section elements and databases out of the next dialog.
            FamilyConverterRevit.ContentMapper.DialogSettings.SectionSettings.Elements.Clear();
            FamilyConverterRevit.ContentMapper.DialogSettings.SectionSettings.Databases.Clear();
            foreach (FamilySymbol type in typesTmp)
            {
                // The placeholder types are removed from the document once their mappings have
                // been read.
                Document.Delete(type);
            }
            return dico;
        }
        /// <summary>
       ///  return a Dictionary where key is the name of an element of SteelData 
       ///  (parameter name is more intuitiv but I stay consistent with steeldata),
       ///  the value is the Material to create or an existing Material (supported converter)
       /// </summary>
       public virtual IDictionary<string, REXFamilyType_Material> MapMaterials(IEnumerable<string> names)
        {
            // Keys are the input names. Values are the material mappings chosen in the dialog.
            Dictionary<string, REXFamilyType_Material> dico = new Dictionary<string, REXFamilyType_Material>();

            // to duplicate
            MaterialSteel generic = null;
            // A steel material with this fixed name serves as the template for new materials. It
            // is reused if present, created otherwise, and not deleted by this method.
            if (Document.Settings.Materials.Contains("newTmpSteelMaterial"))
            {
                generic = (MaterialSteel)Document.Settings.Materials["newTmpSteelMaterial"];
            }
            else
            {
                generic = Document.Settings.Materials.AddSteel("newTmpSteelMaterial");
            }


            Material m;
            foreach(string name in names)
            {
                
                // An existing material with the same name is offered as it is, instead of creating
                // a copy.
                if (Document.Settings.Materials.Contains(name))
                {
                    this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.Elements.Add(
                    Document.Settings.Materials[name]);
                }
                else
                {
                    m = null;
                    try
                    {
                        // A failed Duplicate lands in the catch below.
                        m = generic.Duplicate(name);
                    }
                    catch  // too long material name
                    {
                        // Every rejected name shares the one "unknown name" material.
                        m = Document.Settings.Materials.Contains("unknown name") ? Document.Settings.Materials["unknown name"] : generic.Duplicate("unknown name");
                    }
                    // Exactly one element is added per input name. The index-based lookup after
                    // the dialog depends on this.
                    this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.Elements.Add(m);
                }
                
            }

            // Material-only dialog. Unlike MapFamilies, the user may add databases, and mapped
            // databases are added.
            this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.SetDefaultsForUnknown = false;
            this.FamilyConverterRevit.ContentMapper.DialogSettings.CheckIfAllMappedBeforeLeave = true;
            this.FamilyConverterRevit.ContentMapper.DialogSettings.NotAllMappedText = Resources.Strings.Texts.NotAllElementsMapped;
            this.FamilyConverterRevit.ContentMapper.DialogSettings.SectionSettings.Visible = false;
            this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.Visible = true;
            this.FamilyConverterRevit.ContentMapper.DialogSettings.RebarTypeSettings.Visible = false;
            this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.AllowToAddDatabases = true;
            this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.AddMappedDatabases = true;
            // Starts from the material database that the regional settings select for the region.
            this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.Databases.Add(
                 this.ThisExtension.Preferences.PreferencesBase2.RegionalSettings.Catalogues[REXCatalogues.KnownNames.Materials].Databases.GetSelectedByRegionOne().Name);

            this.FamilyConverterRevit.ContentMapper.SetDefaults(
                ThisExtension.Preferences.PreferencesBase2.RegionalSettings, ECategoryType.Material);

            // This is set again after SetDefaults, so the value is false when the dialog opens
            // whatever SetDefaults left.
            this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.SetDefaultsForUnknown = false ;

            REXContext context = this.ThisContext;
            FamilyConverterRevit.ContentMapper.LaunchMapDialog(ref context);
            REXFamilyType map;
            // The elements were added one per input name, in order, so each mapping is kept under
            // its input name, also where the "unknown name" fallback stands for it.
            int index = 0;
            // Example: for names ["S235", "Bad"] where "Bad" fell back to "unknown name",
            // elements[0] maps to key "S235" and elements[1] maps to key "Bad". Names must
            // enumerate in the same order on every pass, because ElementAt enumerates them again.
            foreach (Material type in this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.Elements)
            {
                map = (REXFamilyType)FamilyConverterRevit.ContentMapper.GetMapElement(type, ECategoryType.Material);
                if (map != null)
                {
                    // If a mapping is not a REXFamilyType_Material, the as-cast stores null for
                    // that name.
                    dico.Add(names.ElementAt(index), map as REXFamilyType_Material);
                }
                index++;
            }

            // Emptying the shared settings keeps these materials and databases out of the next
            // mapping dialog.
            this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.Elements.Clear();
            this.FamilyConverterRevit.ContentMapper.DialogSettings.MaterialSettings.Databases.Clear();
            return dico;
        }
        #endregion


        #region Properties


        /// <summary>
        /// Set by the constructor and replaced in OnCreate. Both mapping methods configure its
        /// ContentMapper.
        /// </summary>
        public RVTFamilyConverter FamilyConverterRevit { get; protected set; }
        public Document Document
        {
            get
            {
                // Read on every access, so it follows whichever document is active at the time.
                return this.SteelExtension.Revit.ActiveDocument;
            }
        }
        public string DbDirectorySections
        {
            get { return dbDirectorySections; }
        }
        public string DbDirectoryMaterials
        {
            get { return dbDirectoryMaterials; }
        }
        public IDictionary<string, REXFamilyType_Material> MaterialDescriptions
        {
            get { return materialDescriptions; }
            set { materialDescriptions = value; }
        }
        public IDictionary<string, REXFamilyType> BeamFamilies
        {
            get { return beamFamilies; }
            set { beamFamilies = value; }
        }
        public IDictionary<string, REXFamilyType> ColumnFamilies
        {
            get { return columnFamilies; }
            set { columnFamilies = value; }
        }

        /// <summary>
        /// Stored steel data is saved on and loaded from the active document's ProjectInformation.
        /// Without a SteelExtension this returns null.
        /// </summary>
        public virtual Object Host
        {
            get
            {
                if (this.SteelExtension != null)
                {
                    return SteelExtension.Revit.ActiveDocument.ProjectInformation;
                }
                return null;
            }
        }

        #endregion
    }
}
