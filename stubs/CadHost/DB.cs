// Stand-in for the CAD host's database API (Autodesk.Revit.DB): an in-memory document
// holding elements with ids, names and parameters, in the shapes the extension code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public override bool Equals(object obj) => obj is ElementId other && other.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString();
    }

    public enum BuiltInCategory { INVALID, OST_StructuralFraming, OST_StructuralColumns, OST_Grids, OST_Levels, OST_Materials, OST_ProjectInformation }
    public enum BuiltInParameterGroup { INVALID, PG_MATERIALS, PG_STRUCTURAL, PG_IDENTITY_DATA }
    public enum StorageType { None, Integer, Double, String, ElementId }

    public enum BuiltInParameter
    {
        INVALID,
        ALL_MODEL_MARK, ENDS_RELEASE_PARAM, STRUCTURAL_BEND_DIR_ANGLE, STRUCTURAL_ELEVATION_AT_START, STRUCTURAL_ELEVATION_AT_END, Z_JUSTIFICATION,
        STRUCTURAL_START_RELEASE_TYPE, STRUCTURAL_START_RELEASE_FX, STRUCTURAL_START_RELEASE_FY, STRUCTURAL_START_RELEASE_FZ,
        STRUCTURAL_START_RELEASE_MX, STRUCTURAL_START_RELEASE_MY, STRUCTURAL_START_RELEASE_MZ,
        STRUCTURAL_END_RELEASE_TYPE, STRUCTURAL_END_RELEASE_FX, STRUCTURAL_END_RELEASE_FY, STRUCTURAL_END_RELEASE_FZ,
        STRUCTURAL_END_RELEASE_MX, STRUCTURAL_END_RELEASE_MY, STRUCTURAL_END_RELEASE_MZ,
        STRUCTURAL_BOTTOM_RELEASE_TYPE, STRUCTURAL_BOTTOM_RELEASE_FX, STRUCTURAL_BOTTOM_RELEASE_FY, STRUCTURAL_BOTTOM_RELEASE_FZ,
        STRUCTURAL_BOTTOM_RELEASE_MX, STRUCTURAL_BOTTOM_RELEASE_MY, STRUCTURAL_BOTTOM_RELEASE_MZ,
        STRUCTURAL_TOP_RELEASE_TYPE, STRUCTURAL_TOP_RELEASE_FX, STRUCTURAL_TOP_RELEASE_FY, STRUCTURAL_TOP_RELEASE_FZ,
        STRUCTURAL_TOP_RELEASE_MX, STRUCTURAL_TOP_RELEASE_MY, STRUCTURAL_TOP_RELEASE_MZ,
        STRUCTURAL_MATERIAL_PARAM
    }

    public class Definition
    {
        public Definition(string name, BuiltInParameterGroup group) { Name = name; ParameterGroup = group; }
        public string Name { get; }
        public BuiltInParameterGroup ParameterGroup { get; }
    }

    public class Parameter
    {
        public Parameter(string name, BuiltInParameter id, StorageType storage, BuiltInParameterGroup group = BuiltInParameterGroup.INVALID)
        {
            Definition = new Definition(name, group);
            Id = id;
            StorageType = storage;
        }
        public Definition Definition { get; }
        public BuiltInParameter Id { get; }
        public StorageType StorageType { get; }
        public object Value { get; private set; }

        public bool Set(ElementId value) { return Store(StorageType.ElementId, value); }
        public bool Set(int value) { return Store(StorageType.Integer, value); }
        public bool Set(double value) { return Store(StorageType.Double, value); }
        public bool Set(string value) { return Store(StorageType.String, value); }

        private bool Store(StorageType storage, object value)
        {
            if (storage != StorageType)
                throw new ArgumentException("Parameter " + Definition.Name + " holds " + StorageType + ", not " + storage + ".");
            Value = value;
            return true;
        }

        public double AsDouble() { return Value is double d ? d : 0d; }
        public int AsInteger() { return Value is int i ? i : 0; }
        public string AsString() { return Value as string; }
        public ElementId AsElementId() { return Value as ElementId; }

        internal Parameter Copy()
        {
            var copy = new Parameter(Definition.Name, Id, StorageType, Definition.ParameterGroup);
            copy.Value = Value;
            return copy;
        }
    }

    public class ParameterSet : IEnumerable
    {
        private readonly List<Parameter> items = new List<Parameter>();
        public int Size { get { return items.Count; } }
        internal void Add(Parameter p) { items.Add(p); }
        internal IEnumerable<Parameter> Items { get { return items; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Element
    {
        private string name = string.Empty;

        public Element() { Parameters = new ParameterSet(); }

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; }
        public BuiltInCategory Category { get; protected set; }
        public ParameterSet Parameters { get; }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Parameter get_Parameter(BuiltInParameter id)
        {
            return Parameters.Items.FirstOrDefault(p => p.Id == id);
        }

        public Parameter get_Parameter(string name)
        {
            return Parameters.Items.FirstOrDefault(p => p.Definition.Name == name);
        }

        /// <summary>Extension data kept on the element, by schema name (see the framework's host data store).</summary>
        public IDictionary<string, byte[]> ExtensibleData { get; } = new Dictionary<string, byte[]>();

        public void AddParameter(string name, BuiltInParameter id, StorageType storage, BuiltInParameterGroup group = BuiltInParameterGroup.INVALID)
        {
            Parameters.Add(new Parameter(name, id, storage, group));
        }

        protected void CopyParametersFrom(Element other)
        {
            foreach (Parameter p in other.Parameters.Items)
                Parameters.Add(p.Copy());
        }
    }

    public class ProjectInfo : Element
    {
        public ProjectInfo() { Name = "Project Information"; Category = BuiltInCategory.OST_ProjectInformation; }
    }

    public class Level : Element
    {
        public Level() { Category = BuiltInCategory.OST_Levels; }
        public double Elevation { get; set; }
    }

    public abstract class ElementType : Element
    {
        /// <summary>Copies this type under a new name; the name must be free among the types of the same family.</summary>
        public ElementType Duplicate(string name)
        {
            if (string.IsNullOrEmpty(name) || Document.Elements.OfType<ElementType>().Any(t => t.GetType() == GetType() && t.FamilyName == FamilyName && t.Name == name))
                throw new ArgumentException("The name \"" + name + "\" is already in use.");
            ElementType copy = (ElementType)MemberwiseCloneType();
            copy.Name = name;
            return Document.Add(copy);
        }

        public string FamilyName { get; set; }

        protected abstract ElementType MemberwiseCloneType();
    }

    public class FamilySymbol : ElementType
    {
        public FamilySymbol(BuiltInCategory category, string familyName, string name)
        {
            Category = category;
            FamilyName = familyName;
            Name = name;
        }

        protected override ElementType MemberwiseCloneType()
        {
            var copy = new FamilySymbol(Category, FamilyName, Name);
            copy.CopyParametersFrom(this);
            return copy;
        }
    }

    public class Material : Element
    {
        public Material() { Category = BuiltInCategory.OST_Materials; }

        /// <summary>Copies this material under a new name, which must be free and at most 64 characters.</summary>
        public Material Duplicate(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Length > 64 || Document.Settings.Materials.Contains(name))
                throw new ArgumentException("The material name \"" + name + "\" is not accepted.");
            var copy = (Material)Activator.CreateInstance(GetType());
            copy.Name = name;
            return Document.Add(copy);
        }
    }

    public class MaterialSteel : Material { }

    public abstract class Curve
    {
        protected Curve(XYZ start, XYZ end) { points = new[] { start, end }; }
        private readonly XYZ[] points;
        public XYZ GetEndPoint(int index) { return points[index]; }
    }

    public class Line : Curve
    {
        internal Line(XYZ start, XYZ end) : base(start, end) { }
    }

    public class Arc : Curve
    {
        internal Arc(XYZ start, XYZ end, XYZ pointOnArc) : base(start, end) { PointOnArc = pointOnArc; }
        public XYZ PointOnArc { get; }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public bool IsAlmostEqualTo(XYZ other) { return Math.Abs(X - other.X) < 1e-9 && Math.Abs(Y - other.Y) < 1e-9 && Math.Abs(Z - other.Z) < 1e-9; }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", X, Y, Z); }
    }

    public class LocationCurve
    {
        internal LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; }
    }

    public class FamilyInstance : Element
    {
        internal FamilyInstance(Curve curve, FamilySymbol symbol, Level level, Structure.StructuralType structuralType)
        {
            Category = symbol.Category;
            Symbol = symbol;
            Name = symbol.Name;
            Level = level;
            Location = new LocationCurve(curve);
            StructuralType = structuralType;

            // A new instance here gets only this fixed parameter list, whatever its type; in Revit
            // the family and its type decide which parameters an instance has.
            AddParameter("Structural Material", BuiltInParameter.STRUCTURAL_MATERIAL_PARAM, StorageType.ElementId, BuiltInParameterGroup.PG_MATERIALS);
            AddParameter("Mark", BuiltInParameter.ALL_MODEL_MARK, StorageType.String, BuiltInParameterGroup.PG_IDENTITY_DATA);
            AddParameter("Cross-Section Rotation", BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE, StorageType.Double);
            foreach (BuiltInParameter id in Enum.GetValues(typeof(BuiltInParameter)))
            {
                string text = id.ToString();
                if (text.StartsWith("STRUCTURAL_") && text.Contains("_RELEASE_") || id == BuiltInParameter.Z_JUSTIFICATION)
                    AddParameter(text, id, StorageType.Integer, BuiltInParameterGroup.PG_STRUCTURAL);
            }
            AddParameter("End Release", BuiltInParameter.ENDS_RELEASE_PARAM, StorageType.ElementId, BuiltInParameterGroup.PG_STRUCTURAL);
            AddParameter("Start Level Offset", BuiltInParameter.STRUCTURAL_ELEVATION_AT_START, StorageType.Double, BuiltInParameterGroup.PG_STRUCTURAL);
            AddParameter("End Level Offset", BuiltInParameter.STRUCTURAL_ELEVATION_AT_END, StorageType.Double, BuiltInParameterGroup.PG_STRUCTURAL);
        }

        public FamilySymbol Symbol { get; }
        public Level Level { get; }
        public LocationCurve Location { get; }
        public Structure.StructuralType StructuralType { get; }
    }

    public class Grid : Element
    {
        internal Grid(Line curve) { Category = BuiltInCategory.OST_Grids; Curve = curve; }

        public Curve Curve { get; }

        /// <summary>Grid names are unique in a document: a name already used by another grid throws.</summary>
        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (Document != null && Document.Elements.OfType<Grid>().Any(g => g != this && g.Name == value))
                    throw new ArgumentException("A grid named \"" + value + "\" already exists.");
                base.Name = value;
            }
        }
    }

    public class Materials : IEnumerable
    {
        private readonly Document document;
        internal Materials(Document document) { this.document = document; }

        private IEnumerable<Material> All { get { return document.Elements.OfType<Material>(); } }

        public bool Contains(string name) { return All.Any(m => m.Name == name); }
        public Material this[string name] { get { return All.FirstOrDefault(m => m.Name == name); } }

        public MaterialSteel AddSteel(string name)
        {
            if (Contains(name))
                throw new ArgumentException("The material \"" + name + "\" already exists.");
            return document.Add(new MaterialSteel { Name = name });
        }

        public IEnumerator GetEnumerator() { return All.GetEnumerator(); }
    }

    public class Settings
    {
        internal Settings(Document document) { Materials = new Materials(document); }
        public Materials Materials { get; }
    }

    public class Document
    {
        private readonly SortedDictionary<int, Element> elements = new SortedDictionary<int, Element>();
        private int nextId = 1;

        /// <summary>A new project as the structural template gives it: project information, one level and one structural framing type.</summary>
        public Document()
        {
            // Unlike Revit, where Document has no public constructor and documents are created or
            // opened through the application, this stub builds a document with new.
            Application = new ApplicationServices.Application();
            Create = new Creation.Document(this);
            Settings = new Settings(this);
            ProjectInformation = Add(new ProjectInfo());
            Add(new Level { Name = "Level 1" });
            Add(new FamilySymbol(BuiltInCategory.OST_StructuralFraming, "Generic Beam", "Generic Beam"));
        }

        public ApplicationServices.Application Application { get; }
        public Creation.Document Create { get; }
        public Settings Settings { get; }
        public ProjectInfo ProjectInformation { get; }

        public IEnumerable<Element> Elements { get { return elements.Values.ToList(); } }

        public T Add<T>(T element) where T : Element
        {
            element.Document = this;
            element.Id = new ElementId(nextId++);
            elements.Add(element.Id.IntegerValue, element);
            return element;
        }

        public Element get_Element(ElementId id)
        {
            Element element;
            return id != null && elements.TryGetValue(id.IntegerValue, out element) ? element : null;
        }

        /// <summary>Deletes the element, and the instances of a deleted type with it; returns every deleted id (none for an id not in the document).</summary>
        public ICollection<ElementId> Delete(ElementId id)
        {
            var deleted = new List<ElementId>();
            Element element = get_Element(id);
            if (element == null)
                return deleted;
            if (element is ProjectInfo)
                throw new ArgumentException("Project information cannot be deleted.");
            if (element is FamilySymbol symbol)
                foreach (FamilyInstance instance in elements.Values.OfType<FamilyInstance>().Where(i => i.Symbol == symbol).ToList())
                    deleted.AddRange(Delete(instance.Id));
            elements.Remove(id.IntegerValue);
            deleted.Add(id);
            return deleted;
        }

        public ICollection<ElementId> Delete(Element element) { return Delete(element.Id); }

        /// <summary>No family files can be read here: loading always fails.</summary>
        public bool LoadFamily(string path) { return false; }
    }

    public class FilteredElementCollector
    {
        private IEnumerable<Element> elements;

        public FilteredElementCollector(Document document) { elements = document.Elements; }

        public FilteredElementCollector WhereElementIsElementType() { elements = elements.Where(e => e is ElementType); return this; }
        public FilteredElementCollector OfClass(Type type) { elements = elements.Where(e => type.IsInstanceOfType(e)); return this; }
        public FilteredElementCollector OfCategory(BuiltInCategory category) { elements = elements.Where(e => e.Category == category); return this; }
        /// <summary>
        /// With no filter applied, this stub's collector returns every element in the document;
        /// Revit throws an InvalidOperationException when an unfiltered collector is read.
        /// </summary>
        public IList<Element> ToElements() { return elements.ToList(); }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}
