using Autodesk.Revit.DB;
using REX.Common.Geometry;
using System;
using System.Linq;

namespace REX.ImportExport.Steel
{
    /// <summary>
    /// Steel Grid Member Revit Class
    /// </summary>
    public class SteelGridMemberRevit : SteelMemberRevit, ISteelMember
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SteelGridMemberRevit"/> class.
        /// </summary>
        /// <param name="ownerMember">The owner member.</param>
        public SteelGridMemberRevit(SteelGridMember ownerMember)
            : base(ownerMember)
        {
            SteelMemberOwner = ownerMember;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the new element.
        /// </summary>
        /// <param name="mem">The mem.</param>
        /// <returns></returns>
        protected override Autodesk.Revit.DB.Element CreateNewElement(SteelMember mem)
        {
            // import grid element
            SteelGridMember m = mem as SteelGridMember;

            // Revit requires grid names to be unique in the document, so a label that already
            // names a grid makes no new grid.
            if (new FilteredElementCollector(Document).OfClass(typeof(Grid)).ToElements().Any(e => e.Name == m.Label))
                return null;

            // Unlike frame members, grid coordinates are passed to Revit without unit conversion.
            XYZ start_point = new XYZ(m.StartPoint.x, m.StartPoint.y, m.StartPoint.z);
            XYZ end_point = new XYZ(m.EndPoint.x, m.EndPoint.y, m.EndPoint.z);

            Autodesk.Revit.DB.Line gridline = Document.Application.Create.NewLineBound(start_point, end_point);

            // Grid creation needs a bounded line; start and end must differ or the line cannot be
            // built.
            Autodesk.Revit.DB.Grid g = Document.Create.NewGrid(gridline);

            g.Name = m.Label;

            return g;
        }

        #endregion

        #region ISteelMember Members

        object ISteelMember.Element
        {
            get { return Element; }
        }

        object ISteelMember.ElementId
        {
            get
            {
                return ElementId;
            }
            set
            {
                // Values that are not an Int32 are ignored, leaving the stored id unchanged.
                if (value is Int32)
                {
                    ElementId = (Int32)value;
                }
            }
        }
        #endregion
    }
}
