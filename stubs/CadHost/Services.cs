// Stand-in for the CAD host's application, creation and UI API (Autodesk.Revit.ApplicationServices,
// Autodesk.Revit.Creation, Autodesk.Revit.UI): geometry and element creation on the in-memory document,
// and the UI document with its selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public Creation.Application Create { get; } = new Creation.Application();
    }
}

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public Line NewLineBound(XYZ start, XYZ end)
        {
            // The host rejects any line shorter than its short-curve tolerance, while this stub
            // rejects only ends that IsAlmostEqualTo treats as equal, so a very short line can
            // pass here.
            if (start.IsAlmostEqualTo(end))
                throw new ArgumentException("The curve is too short.");
            return new Line(start, end);
        }

        public Arc NewArc(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            // Unlike the host, which also refuses three points lying on one line, this stub checks
            // only that no two of the points coincide.
            if (end0.IsAlmostEqualTo(end1) || end0.IsAlmostEqualTo(pointOnArc) || end1.IsAlmostEqualTo(pointOnArc))
                throw new ArgumentException("The three points do not define an arc.");
            return new Arc(end0, end1, pointOnArc);
        }
    }

    public class Document
    {
        private readonly DB.Document document;
        internal Document(DB.Document document) { this.document = document; }

        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, DB.Structure.StructuralType structuralType)
        {
            if (curve == null || symbol == null || symbol.Document != document)
                throw new ArgumentException("A curve and a type of this document are needed.");
            return document.Add(new FamilyInstance(curve, symbol, level, structuralType));
        }

        /// <summary>A new grid gets the next free number as its name.</summary>
        public Grid NewGrid(Line line)
        {
            var names = new HashSet<string>(document.Elements.OfType<Grid>().Select(g => g.Name));
            int n = 1;
            while (names.Contains(n.ToString())) n++;
            Grid grid = document.Add(new Grid(line));
            grid.Name = n.ToString();
            return grid;
        }
    }
}

namespace Autodesk.Revit.UI
{
    public class ElementSet : IEnumerable
    {
        private readonly List<Element> items = new List<Element>();
        public int Size { get { return items.Count; } }
        public void Insert(Element element) { if (!items.Contains(element)) items.Add(element); }
        public void Clear() { items.Clear(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Selection
    {
        public ElementSet Elements { get; } = new ElementSet();
    }

    public class UIDocument
    {
        public UIDocument(DB.Document document) { Document = document; }
        public DB.Document Document { get; }
        public Selection Selection { get; } = new Selection();
    }

    public class UIApplication
    {
        public UIApplication(UIDocument active) { ActiveUIDocument = active; }
        public UIDocument ActiveUIDocument { get; }
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }
}
