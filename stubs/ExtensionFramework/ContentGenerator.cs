// Stand-in for the framework's content generator (REX.ContentGenerator.*): section and material
// descriptions looked up in the catalogue file, their elements in the host document, and the
// content mapper, whose mapping dialog (framework UI) is a plain stand-in that maps nothing.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.REX.Common;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using REX.Common;
using REX.ContentGenerator.Families;

namespace REX.ContentGenerator.Families
{
    public enum EElementType { Structure, Column, Beam }
    public enum EMaterial { Default, Other }
    public enum ECategoryType { Section, Material, StructuralFraming }

    public abstract class REXFamilyType
    {
        public EElementType ElementType { get; set; }
    }

    public class REXMaterialParameters
    {
        public string NAME { get; set; }
    }

    public class REXFamilyType_Material : REXFamilyType
    {
        public REXMaterialParameters Parameters { get; } = new REXMaterialParameters();
    }

    public class REXSectionParameters
    {
        public string DBName { get; set; }
        public string NAME { get; set; }
        public double DIM1 { get; set; }
        public double DIM2 { get; set; }
        public double DIM3 { get; set; }
    }

    public class REXFamilyType_DBSection : REXFamilyType
    {
        public REXSectionParameters Parameters { get; } = new REXSectionParameters();
    }

    public class REXSectionDBDescription
    {
        public REXSectionDBDescription(string dbName) { DBName = dbName; }
        public string DBName { get; }
        public string Directory { get; set; }
        public REXSectionParameters Description { get; } = new REXSectionParameters();
    }
}

namespace REX.ContentGenerator.Converters
{
    /// <summary>Looks section and material names up in the catalogue files of a folder.</summary>
    public class REXFamilyConverter
    {
        private static IEnumerable<XElement> Entries(string directory, string kind, string dbName)
        {
            if (string.IsNullOrEmpty(directory) || !System.IO.Directory.Exists(directory))
                return Enumerable.Empty<XElement>();
            return System.IO.Directory.GetFiles(directory, "*.xml")
                .Where(f => dbName == null || Path.GetFileNameWithoutExtension(f) == dbName)
                .SelectMany(f => XDocument.Load(f).Root.Elements(kind).Select(e => { e.SetAttributeValue("DB", Path.GetFileNameWithoutExtension(f)); return e; }));
        }

        private static REXFamilyType_DBSection Section(string directory, string dbName, string name, EElementType type)
        {
            XElement entry = Entries(directory, "Section", dbName).FirstOrDefault(e => (string)e.Attribute("Name") == name);
            if (entry == null)
                return null;
            var section = new REXFamilyType_DBSection { ElementType = type };
            section.Parameters.DBName = (string)entry.Attribute("DB");
            section.Parameters.NAME = name;
            section.Parameters.DIM1 = (double)entry.Attribute("DIM1");
            section.Parameters.DIM2 = (double)entry.Attribute("DIM2");
            section.Parameters.DIM3 = (double)entry.Attribute("DIM3");
            return section;
        }

        public REXFamilyType GetFamilyDBSection(EElementType type, EMaterial material, string name, string directory)
        {
            return Section(directory, null, name, type);
        }

        public REXFamilyType GetFamily(REXSectionDBDescription description, EElementType type, EMaterial material, ECategoryType category)
        {
            return Section(description.Directory, description.DBName, description.Description.NAME, type);
        }

        public REXFamilyType_Material GetFamilyMaterial(string name, string directory)
        {
            if (!Entries(directory, "Material", null).Any(e => (string)e.Attribute("Name") == name))
                return null;
            var material = new REXFamilyType_Material();
            material.Parameters.NAME = name;
            return material;
        }
    }

    /// <summary>Gives the host document's element for a section or material description, creating it when missing.</summary>
    public class RVTFamilyConverter
    {
        private readonly ExternalCommandData commandData;

        public RVTFamilyConverter(ExternalCommandData commandData, bool loadFamilies)
        {
            this.commandData = commandData;
            ContentMapper = new REXContentMapper();
        }

        public REXContentMapper ContentMapper { get; }

        private Document Document { get { return commandData.Application.ActiveUIDocument.Document; } }

        public Element GetElement(REXFamilyType type)
        {
            if (type is REXFamilyType_Material material)
                return Document.Settings.Materials[material.Parameters.NAME] ?? Document.Settings.Materials.AddSteel(material.Parameters.NAME);

            if (type is REXFamilyType_DBSection section)
            {
                BuiltInCategory category = section.ElementType == EElementType.Column ? BuiltInCategory.OST_StructuralColumns : BuiltInCategory.OST_StructuralFraming;
                FamilySymbol symbol = new FilteredElementCollector(Document).OfClass(typeof(FamilySymbol)).OfCategory(category)
                    .ToElements().OfType<FamilySymbol>().FirstOrDefault(s => s.Name == section.Parameters.NAME);
                if (symbol != null)
                    return symbol;
                // A section type carries "vpz", half its height, in the host's length unit.
                symbol = Document.Add(new FamilySymbol(category, section.Parameters.DBName, section.Parameters.NAME));
                symbol.AddParameter("vpz", BuiltInParameter.INVALID, StorageType.Double);
                symbol.get_Parameter("vpz").Set(new REXUnits().Interface(section.Parameters.DIM1 / 2, REXUnits.EnumUnits.length, REXInterfaceType.Revit));
                return symbol;
            }
            return null;
        }
    }
}

namespace REX.ContentGenerator
{
    public class REXMapperCategorySettings
    {
        public List<Element> Elements { get; } = new List<Element>();
        public List<string> Databases { get; } = new List<string>();
        public bool Visible { get; set; }
        public bool SetDefaultsForUnknown { get; set; }
        public bool AllowToAddDatabases { get; set; }
        public bool AddMappedDatabases { get; set; }
    }

    public class REXMapperDialogSettings
    {
        public REXMapperCategorySettings SectionSettings { get; } = new REXMapperCategorySettings();
        public REXMapperCategorySettings MaterialSettings { get; } = new REXMapperCategorySettings();
        public REXMapperCategorySettings RebarTypeSettings { get; } = new REXMapperCategorySettings();
        public bool CheckIfAllMappedBeforeLeave { get; set; }
        public string NotAllMappedText { get; set; }
    }

    /// <summary>The content mapper. Its mapping dialog is framework UI; this stand-in shows none and maps nothing.</summary>
    public class REXContentMapper
    {
        public REXMapperDialogSettings DialogSettings { get; } = new REXMapperDialogSettings();

        public void SetDefaults(REXRegionalSettings settings, ECategoryType category) { }

        public bool LaunchMapDialog(ref REXContext context) { return false; }

        public object GetMapElement(Element element, ECategoryType category) { return null; }
    }
}
