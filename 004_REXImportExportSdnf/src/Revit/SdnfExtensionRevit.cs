/*
 * Revit side of the SDNF import, built on the steel Revit extension. Most lifecycle hooks are
 * empty, return true, pass their argument back or defer to the base class, so the real work sits
 * in OnRun. There, after the base run, the section sizes and material names found in the imported
 * frames are resolved to families and material descriptions, and then every frame and grid member
 * is created. CreateNewDataSerializable wraps the current SDNF data for the document feature.
 */
namespace REX.ImportExport.Sdnf.Revit
{
    using System;
    using System.Linq;
    using Autodesk.REX.Common;
    using REX.Common;
    using REX.ImportExport.Steel;

    public class SdnfExtensionRevit : SteelExtensionRevit
    {
        public SdnfExtensionRevit(SdnfExtension extension)
            : base(extension)
        {
        
        }

        public override void OnActivateLayout(REXLayoutItem LItem, bool Activate)
        {
        }

        public override bool OnCanActivateLayout(REXLayoutItem LItem)
        {
            // Layouts may always be activated, and no condition is checked.
            return true;
        }

        public override bool OnCanClose(REXCanCloseType Type)
        {
            return true;
        }

        public override bool OnCanClose()
        {
            return true;
        }

        public override bool OnCanRun()
        {
            // Running is allowed without any check of data or state.
            return true;
        }

        public override bool OnClear(out bool Implemented)
        {
            return base.OnClear(out Implemented);
        }

        public override void OnClose()
        {

        }

        public override object OnCommand(ref Autodesk.REX.Common.REXCommand CommandStruct)
        {
            // The command is handed back unchanged, and this extension reacts to no commands.
            return CommandStruct;
        }

        public override void OnCreate()
        {
            base.OnCreate();
        }
     
        public override void OnCreateDialogs()
        {
            
        }

        public override void OnCreateLayout()
        {

        }

        public override bool OnDataLoad()
        {
            return true;
        }

        public override void OnDataLoaded(bool Result)
        {
        
        }

        public override bool OnDataSave()
        {
            return true;
        }

        public override void OnDataSaved(bool Result)
        {

        }

        public SdnfExtension SdnfExtension
        {
            get
            {
                // This is a direct cast, so if the wrapped extension is not an SdnfExtension it
                // throws InvalidCastException rather than returning null.
                return (SdnfExtension)base.ThisExtension;
            }
        }

        public override void OnErrorSelected(Autodesk.REX.Common.REXErrorsEventArgs e)
        {
            
        }

        public override object OnEvent(ref Autodesk.REX.Common.REXEvent EventStruct)
        {
            return EventStruct;
        }

        public override string OnGetExtensionName(REXExtensionNameContext nameContext)
        {
            return base.OnGetExtensionName(nameContext);
        }

        public override string OnGetText(string Name)
        {
            // Text lookups return the requested name itself, so no localized text is substituted.
            return Name;
        }

        public override bool OnInitialize()
        {
            return base.OnInitialize();
        }

        public override bool OnLoadTemplate()
        {
            return base.OnLoadTemplate();
        }

        public override void OnPreferencesChanged()
        {
        }

        public override void OnRegionalSettingsChanged()
        {

        }

        /// <summary>
        /// After the base has cleared a previous import (when the user confirms), maps the sections
        /// and grades of the members to the catalogues and creates every frame and grid member.
        /// </summary>
        public override void OnRun()
        {
            base.OnRun();
            // If the base run left the extension closed, stop before any catalogue lookup or
            // member creation.
            if (ThisExtension.IsClosed)
                return;

            SdnfData data = SdnfExtension.SdnfData;
            var frames = data.SteelFrameMembers;
            // Every frame that is not a column is looked up as a structure section. Distinct means
            // each size is looked up only once, so sizes A, A, B give two lookups.
            BeamFamilies = SdnfExtension.GetSteelFamilies(frames.Where(f => f.Type != SteelMemberFrame.LinearMemberType.column).Select(f => f.SectionSize).Distinct(), SteelMemberFrame.LinearMemberType.structure, DbDirectorySections);
            ColumnFamilies = SdnfExtension.GetSteelFamilies(frames.Where(f => f.Type == SteelMemberFrame.LinearMemberType.column).Select(f => f.SectionSize).Distinct(), SteelMemberFrame.LinearMemberType.column, DbDirectorySections);
            // Material names come from all frames, beams and columns alike, and are also made
            // distinct.
            MaterialDescriptions = SdnfExtension.GetSteelMaterialDescriptions(frames.Select(f => f.MaterialName).Distinct(), DbDirectoryMaterials);

            // Families and materials are assigned above, before any Create call. Frames are
            // created first, then grid members, each in list order.
            foreach (SteelMember member in frames.Cast<SteelMember>().Concat(data.SteelGridMembers))
                member.Create();
        }

        public override void OnSetContext(Autodesk.REX.Common.REXContext context)
        {

        }

        public override bool OnSaveTemplate()
        {
            return base.OnSaveTemplate();
        }

        public override void OnSetData()
        {
        }

        public override void OnSetDialogs()
        {

        }

        public override void OnShowResults()
        {

        }

        public override void OnUpdateDialogs()
        {
            
        }

        /// <summary>
        /// Create a new data serializable
        /// </summary>
        /// <returns>The new data serializable</returns>
        /// <remarks>Implement this method if you want support for the document feature in your extension</remarks>
        public override Steel.SteelDataSerializable CreateNewDataSerializable()
        {
            // Each call builds a new serializable around the extension's current SdnfData.
            return new SdnfDataSerializable(this.SdnfExtension.SdnfData);
        }
    }
}
