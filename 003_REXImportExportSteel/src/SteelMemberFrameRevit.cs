/*
 * Turns one imported steel frame member (beam, column or brace) into a Revit structural framing
 * instance. CreateNewElement converts the member's points to interface units, builds a line or an
 * arc, and finds the section family and the material through the REX and Revit family converters.
 * It then places the instance on a level and writes justification, elevation offsets, end
 * releases, rotation and mark. Columns that run downward are first flipped in place by
 * InvertMember so that end 1 is the bottom, and GetReleases folds each end's six fixities into one
 * release type. A null return means no element was made.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using REX.Common.Geometry;
using REX.ContentGenerator.Families;
using System;
using System.Linq;

namespace REX.ImportExport.Steel
{
    /// <summary>
    /// Steel Frame Member Revit Class
    /// </summary>
    public class SteelMemberFrameRevit : SteelMemberRevit
    {
        private SteelMember steelMember;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SteelMemberFrameRevit"/> class.
        /// </summary>
        /// <param name="ownerMember">The owner member.</param>
        public SteelMemberFrameRevit(SteelMemberFrame ownerMember)
            : base(ownerMember)
        {
            steelMember = ownerMember;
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
            // The base hands over a plain SteelMember; this override reads frame-only data from it
            // (member type, arc point, end fixities, offsets).
            SteelMemberFrame m = mem as SteelMemberFrame;

            // Two converters work as a pair: the REX one builds family and material descriptions,
            // and the Revit one (GetElement) turns a description into an element of the document.
            var REXFamilyConverter = SteelExtension.FamilyConverter;
            var RVTFamilyConverter = SteelExtensionRevit.FamilyConverterRevit;

            // Every length taken from the member goes through this conversion from the steel base
            // units to the interface units before it reaches Revit: the three points here and
            // ZOffset further down.
            Func<double, double> toRevitLength = (arg) => SteelExtension.SteelUnits.BaseToInterfaceLength(arg);
            Func<REXxyz, XYZ> toRevitXYZ = (arg) => new XYZ(toRevitLength(arg.x), toRevitLength(arg.y), toRevitLength(arg.z));

            // if column we reverse if end point is below start point
            if (m.Type == SteelMemberFrame.LinearMemberType.column && m.StartPoint.z > m.EndPoint.z)
            {
                // InvertMember swaps the ends of the same object that was passed in, so the
                // caller's member is left reversed too. After this, a column's start is never
                // above its end, which lets the column branch below write End1 to the bottom
                // release parameters and End2 to the top ones.
                m = InvertMember(m);
            }

            // our level
            Autodesk.Revit.DB.Level l = (from e in new FilteredElementCollector(Document).OfClass(typeof(Autodesk.Revit.DB.Level)).ToElements().Select(elem => new { element = elem, level = elem as Autodesk.Revit.DB.Level }) where e.level != null select e.level).First();

            // create element -----------------------
            Autodesk.Revit.DB.FamilyInstance beam = null;

            // Three points are built: the two ends, and a third point that is used only when the
            // member is an arc.
            var start_point = new XYZ(toRevitLength(m.StartPoint.x), toRevitLength(m.StartPoint.y), toRevitLength(m.StartPoint.z));
            var end_point = new XYZ(toRevitLength(m.EndPoint.x), toRevitLength(m.EndPoint.y), toRevitLength(m.EndPoint.z));
            var p = new XYZ(toRevitLength(m.PointOnCurve.x), toRevitLength(m.PointOnCurve.y), toRevitLength(m.PointOnCurve.z));

            // create arc or linebound
            Autodesk.Revit.DB.Curve beamCurve = null;

            // An arc is made through start, end and the point on the curve; a straight member gets
            // a bounded line between its two ends.
            if (m.IsArc)
            {
                beamCurve = Document.Application.Create.NewArc(start_point, end_point, p);
            }
            else
            {
                beamCurve = Document.Application.Create.NewLineBound(start_point, end_point);
            }

            // The curve already exists at this point, but without the sections directory nothing
            // is placed and the method returns null.
            if (!System.IO.Directory.Exists(SteelExtensionRevit.DbDirectorySections))
            {
                return null;
            }

            // check the section - first of all - its name
            string section_name = m.SectionSize;

            // fec chooses which kind of family is requested and which set of release parameters is
            // written later (start/end for beams, bottom/top for columns). structType is the
            // structural role Revit gets for the instance.
            EElementType fec;
            Autodesk.Revit.DB.Structure.StructuralType structType;

            // element types etc.

            switch (m.Type)
            {
                // Beams map to beam families with the Beam role.
                case SteelMemberFrame.LinearMemberType.beam:
                    fec = EElementType.Beam;
                    structType = Autodesk.Revit.DB.Structure.StructuralType.Beam;
                    break;
                case SteelMemberFrame.LinearMemberType.column:
                    fec = EElementType.Column;
                    structType = Autodesk.Revit.DB.Structure.StructuralType.Column;
                    break;
                // Every kind of brace (brace, HBrace, VBrace) uses a beam family with the Brace
                // role, so it also gets the start/end release handling.
                case SteelMemberFrame.LinearMemberType.brace:
                    fec = EElementType.Beam;
                    structType = Autodesk.Revit.DB.Structure.StructuralType.Brace;
                    break;
                case SteelMemberFrame.LinearMemberType.HBrace:
                    fec = EElementType.Beam;
                    structType = Autodesk.Revit.DB.Structure.StructuralType.Brace;
                    break;
                case SteelMemberFrame.LinearMemberType.VBrace:
                    fec = EElementType.Beam;
                    structType = Autodesk.Revit.DB.Structure.StructuralType.Brace;
                    break;
                // Any other member type falls back to a beam family with the UnknownFraming role.
                default:
                    fec = EElementType.Beam;
                    structType = Autodesk.Revit.DB.Structure.StructuralType.UnknownFraming;
                    break;
            }

            // find designated database section
            REXFamilyType_DBSection section_description = null;

            // Beam families are searched first: a section name present in both dictionaries takes
            // the beam entry, and a name present in neither leaves the description null, which
            // ends the method a few lines later.
            if (SteelExtensionRevit.BeamFamilies.ContainsKey(section_name)) section_description = SteelExtensionRevit.BeamFamilies[section_name] as REXFamilyType_DBSection;
            else if (SteelExtensionRevit.ColumnFamilies.ContainsKey(section_name)) section_description = SteelExtensionRevit.ColumnFamilies[section_name] as REXFamilyType_DBSection;

            if (section_description != null)
            {
                // A fresh database description is built from the stored entry's DBName, name and
                // three dimensions, and it points at the sections directory so the converter can
                // resolve the family there.
                REXSectionDBDescription desc = new REXSectionDBDescription(section_description.Parameters.DBName);

                // pass directory info
                desc.Directory = SteelExtensionRevit.DbDirectorySections;
                desc.Description.NAME = section_description.Parameters.NAME;
                desc.Description.DIM1 = section_description.Parameters.DIM1;
                desc.Description.DIM2 = section_description.Parameters.DIM2;
                desc.Description.DIM3 = section_description.Parameters.DIM3;

                // The category passed is StructuralFraming whatever fec is, so columns are
                // requested with the framing category as well.
                var fam = REXFamilyConverter.GetFamily(desc, fec, EMaterial.Other, ECategoryType.StructuralFraming);

                // If the converter returns nothing, or something that is not a DB section, the
                // description becomes null and the check below returns null.
                section_description = fam as REXFamilyType_DBSection;
            }

            // check if section family found - if not exit
            if (section_description == null) return null;

            // get section element - family symbol
            var sectionelem = RVTFamilyConverter.GetElement(section_description);
            // The `as` cast gives null when the element is not a FamilySymbol; that case is
            // rejected only after the material has been looked up.
            var section_symbol = sectionelem as Autodesk.Revit.DB.FamilySymbol;

            // check if directory exists
            if (!System.IO.Directory.Exists(SteelExtensionRevit.DbDirectoryMaterials))
            {
                // A missing materials directory also aborts, even when a section symbol was found,
                // because this check runs before the instance is created.
                return null;
            }

            string material_name = m.MaterialName;
            REXFamilyType_Material mat_description = null;

            // A material name missing from the dictionary leaves the member without a material.
            SteelExtensionRevit.MaterialDescriptions.TryGetValue(material_name, out mat_description);
            var materialelem = mat_description != null ? RVTFamilyConverter.GetElement(mat_description) : null;

            // A known material name whose element the Revit converter could not supply is loaded
            // again: the family material is rebuilt by its NAME from the materials directory and
            // then converted.
            if (SteelExtensionRevit.MaterialDescriptions.ContainsKey(material_name) && materialelem == null)
            {
                var materialFamily = REXFamilyConverter.GetFamilyMaterial(mat_description.Parameters.NAME, SteelExtensionRevit.DbDirectoryMaterials);
                materialelem = RVTFamilyConverter.GetElement(materialFamily);
            }

            // The result is null when no material was found; the member is still created, only the
            // material step is skipped.
            var material = materialelem as Autodesk.Revit.DB.Material;

            // The instance is created only with a section symbol. The level passed is the first
            // Level the collector returned, not one chosen by elevation, and First() throws when
            // the document has no level.
            if (section_symbol != null)
            {
                beam = Document.Create.NewFamilyInstance(beamCurve, section_symbol, l, structType);

                // The id is recorded right after creation, so it is already set even if a later
                // parameter write fails.
                ElementId = beam.Id.IntegerValue;
            }
            else
            {
                // section symbol not found - there has to be section symbol found
                return null;
            }

            // set material
            if (material != null && beam.Parameters.Size > 0)
            {
                // The material goes into every parameter of the instance that sits in the
                // materials group and stores an ElementId. Other parameters in that group are left
                // alone.
                foreach (Parameter pp in beam.Parameters)
                {
                    if (pp.Definition.ParameterGroup == BuiltInParameterGroup.PG_MATERIALS)
                        if (pp.StorageType == StorageType.ElementId)
                            pp.Set(material.Id);
                }
            }

            // set releases of constraints
            Releases r = new Releases();
            // Releases are read from m after any inversion, so for a flipped column End1 already
            // holds the data of the lower end.
            r = GetReleases(m);

            // This branch serves beams, all braces and unknown types, since each of them set fec
            // to Beam.
            if (fec == EElementType.Beam)
            {
                // release forces + ends
                // set release end1
                {
                    Autodesk.Revit.DB.ElementId Id = null;
                    // Each parameter is written only when the instance has it; get_Parameter
                    // returns null for parameters the family lacks.
                    Autodesk.Revit.DB.Parameter end1rel = beam.get_Parameter(BuiltInParameter.ENDS_RELEASE_PARAM);
                    Id = new ElementId(-14);
                    if (end1rel != null)
                    {
                        end1rel.Set(Id);
                    }

                    // set Z jus - apply Revit jus?
                    Autodesk.Revit.DB.Parameter line_jus = beam.get_Parameter(BuiltInParameter.Z_JUSTIFICATION);
                    // This is an exact comparison, so any nonzero ZOffset, however small, takes
                    // the offset branch.
                    if (m.ZOffset.Equals(0d))
                    {

                        if (line_jus != null)
                        {
                            line_jus.Set(1);
                        }

                    }
                    else
                    {
                        if (line_jus != null)
                        {
                            line_jus.Set(3);
                        }
                        // Only the beam type adds a height read by name from the symbol's "vpz"
                        // parameter; braces and other types add 0.
                        double cross_height = m.Type == SteelMemberFrame.LinearMemberType.beam ? beam.Symbol.get_Parameter("vpz").AsDouble() : 0;

                        // Beams keep the sign of the offset and other types flip it. Example:
                        // ZOffset converted to 0.5 gives end elevations of 0.5 + vpz for a beam
                        // and −0.5 for a brace.
                        var z_off = toRevitLength(m.ZOffset) * (m.Type == SteelMemberFrame.LinearMemberType.beam ? 1 : -1);

                        Autodesk.Revit.DB.Parameter z_off_par = beam.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_END);
                        Autodesk.Revit.DB.Parameter z_off_start_par = beam.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_START);

                        if (z_off_par != null)
                        {
                            // Both ends take the offset, so the member is shifted, not sloped.
                            z_off_par.Set(z_off + cross_height);
                        }
                        if (z_off_start_par != null)
                            z_off_start_par.Set(z_off + cross_height);
                    }

                    // The release type is stored as the integer value of Releases.ReleaseType.
                    Autodesk.Revit.DB.Parameter end1rel_type = beam.get_Parameter(BuiltInParameter.STRUCTURAL_START_RELEASE_TYPE);
                    if (end1rel_type != null)
                    {
                        end1rel_type.Set((Int32)r.End1ReleaseType);
                    }

                    // For Fixed, Pinned and BendingMoment only the type is written; the six
                    // component values are written only for UserDefined.
                    if (r.End1ReleaseType == Releases.ReleaseType.UserDefined)
                    {
                        Autodesk.Revit.DB.Parameter end1releaseX = beam.get_Parameter(BuiltInParameter.STRUCTURAL_START_RELEASE_FX);
                        if (end1releaseX != null)
                        {
                            end1releaseX.Set((Int32)r.End1FXRelease);
                        }
                        Autodesk.Revit.DB.Parameter end1releaseY = beam.get_Parameter(BuiltInParameter.STRUCTURAL_START_RELEASE_FY);
                        if (end1releaseY != null)
                        {
                            end1releaseY.Set((Int32)r.End1FYRelease);
                        }
                        Autodesk.Revit.DB.Parameter end1releaseZ = beam.get_Parameter(BuiltInParameter.STRUCTURAL_START_RELEASE_FZ);
                        if (end1releaseZ != null)
                        {
                            end1releaseZ.Set((Int32)r.End1FZRelease);
                        }
                        Autodesk.Revit.DB.Parameter end1releaseMX = beam.get_Parameter(BuiltInParameter.STRUCTURAL_START_RELEASE_MX);
                        if (end1releaseMX != null)
                        {
                            end1releaseMX.Set((Int32)r.End1MXRelease);
                        }
                        Autodesk.Revit.DB.Parameter end1releaseMY = beam.get_Parameter(BuiltInParameter.STRUCTURAL_START_RELEASE_MY);
                        if (end1releaseMY != null)
                        {
                            end1releaseMY.Set((Int32)r.End1MYRelease);
                        }
                        Autodesk.Revit.DB.Parameter end1releaseMZ = beam.get_Parameter(BuiltInParameter.STRUCTURAL_START_RELEASE_MZ);
                        if (end1releaseMZ != null)
                        {
                            end1releaseMZ.Set((Int32)r.End1MZRelease);
                        }
                    }

                    // set release end2

                    Autodesk.Revit.DB.Parameter end2rel_type = beam.get_Parameter(BuiltInParameter.STRUCTURAL_END_RELEASE_TYPE);
                    // End 2 follows the same pattern: first the type, then components only for
                    // UserDefined.
                    if (end2rel_type != null)
                    {
                        end2rel_type.Set((Int32)r.End2ReleaseType);
                    }

                    if (r.End2ReleaseType == Releases.ReleaseType.UserDefined)
                    {
                        Autodesk.Revit.DB.Parameter end2releaseX = beam.get_Parameter(BuiltInParameter.STRUCTURAL_END_RELEASE_FX);
                        if (end2releaseX != null)
                        {
                            end2releaseX.Set((Int32)r.End2FXRelease);
                        }
                        Autodesk.Revit.DB.Parameter end2releaseY = beam.get_Parameter(BuiltInParameter.STRUCTURAL_END_RELEASE_FY);
                        if (end2releaseY != null)
                        {
                            end2releaseY.Set((Int32)r.End2FYRelease);
                        }
                        Autodesk.Revit.DB.Parameter end2releaseZ = beam.get_Parameter(BuiltInParameter.STRUCTURAL_END_RELEASE_FZ);
                        if (end2releaseZ != null)
                        {
                            end2releaseZ.Set((Int32)r.End2FZRelease);
                        }
                        Autodesk.Revit.DB.Parameter end2releaseMX = beam.get_Parameter(BuiltInParameter.STRUCTURAL_END_RELEASE_MX);
                        if (end2releaseMX != null)
                        {
                            end2releaseMX.Set((Int32)r.End2MXRelease);
                        }
                        Autodesk.Revit.DB.Parameter end2releaseMY = beam.get_Parameter(BuiltInParameter.STRUCTURAL_END_RELEASE_MY);
                        if (end2releaseMY != null)
                        {
                            end2releaseMY.Set((Int32)r.End2MYRelease);
                        }
                        Autodesk.Revit.DB.Parameter end2releaseMZ = beam.get_Parameter(BuiltInParameter.STRUCTURAL_END_RELEASE_MZ);
                        if (end2releaseMZ != null)
                        {
                            end2releaseMZ.Set((Int32)r.End2MZRelease);
                        }
                    }
                }
            }
            else if (fec == EElementType.Column)
            {
                // release forces + ends
                // set release end1

                // release type
                Autodesk.Revit.DB.Parameter stripType = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BOTTOM_RELEASE_TYPE);
                // For columns End1 goes to the bottom parameters and End2 to the top ones. This is
                // correct only because InvertMember has already made the start point the lower
                // one.
                if (stripType != null)
                {
                    stripType.Set((Int32)r.End1ReleaseType);
                }

                // As for beams, the six bottom components are written only when the type is
                // UserDefined.
                if (r.End1ReleaseType == Releases.ReleaseType.UserDefined)
                {
                    Autodesk.Revit.DB.Parameter end1releaseX = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BOTTOM_RELEASE_FX);
                    if (end1releaseX != null)
                    {
                        end1releaseX.Set((Int32)r.End1FXRelease);
                    }
                    Autodesk.Revit.DB.Parameter end1releaseY = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BOTTOM_RELEASE_FY);
                    if (end1releaseY != null)
                    {
                        end1releaseY.Set((Int32)r.End1FYRelease);
                    }
                    Autodesk.Revit.DB.Parameter end1releaseZ = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BOTTOM_RELEASE_FZ);
                    if (end1releaseZ != null)
                    {
                        end1releaseZ.Set((Int32)r.End1FZRelease);
                    }
                    Autodesk.Revit.DB.Parameter end1releaseMX = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BOTTOM_RELEASE_MX);
                    if (end1releaseMX != null)
                    {
                        end1releaseMX.Set((Int32)r.End1MXRelease);
                    }
                    Autodesk.Revit.DB.Parameter end1releaseMY = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BOTTOM_RELEASE_MY);
                    if (end1releaseMY != null)
                    {
                        end1releaseMY.Set((Int32)r.End1MYRelease);
                    }
                    Autodesk.Revit.DB.Parameter end1releaseMZ = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BOTTOM_RELEASE_MZ);
                    if (end1releaseMZ != null)
                    {
                        end1releaseMZ.Set((Int32)r.End1MZRelease);
                    }
                }

                // set release end2

                // release type
                Autodesk.Revit.DB.Parameter end2rel_type = beam.get_Parameter(BuiltInParameter.STRUCTURAL_TOP_RELEASE_TYPE);
                // The top of the column takes End2's release type.
                if (end2rel_type != null)
                {
                    end2rel_type.Set((Int32)r.End2ReleaseType);
                }

                // The top components are written only when End2 is UserDefined.
                if (r.End2ReleaseType == Releases.ReleaseType.UserDefined)
                {
                    Autodesk.Revit.DB.Parameter end2releaseX = beam.get_Parameter(BuiltInParameter.STRUCTURAL_TOP_RELEASE_FX);
                    if (end2releaseX != null)
                    {
                        end2releaseX.Set((Int32)r.End2FXRelease);
                    }
                    Autodesk.Revit.DB.Parameter end2releaseY = beam.get_Parameter(BuiltInParameter.STRUCTURAL_TOP_RELEASE_FY);
                    if (end2releaseY != null)
                    {
                        end2releaseY.Set((Int32)r.End2FYRelease);
                    }
                    Autodesk.Revit.DB.Parameter end2releaseZ = beam.get_Parameter(BuiltInParameter.STRUCTURAL_TOP_RELEASE_FZ);
                    if (end2releaseZ != null)
                    {
                        end2releaseZ.Set((Int32)r.End2FZRelease);
                    }
                    Autodesk.Revit.DB.Parameter end2releaseMX = beam.get_Parameter(BuiltInParameter.STRUCTURAL_TOP_RELEASE_MX);
                    if (end2releaseMX != null)
                    {
                        end2releaseMX.Set((Int32)r.End2MXRelease);
                    }
                    Autodesk.Revit.DB.Parameter end2releaseMY = beam.get_Parameter(BuiltInParameter.STRUCTURAL_TOP_RELEASE_MY);
                    if (end2releaseMY != null)
                    {
                        end2releaseMY.Set((Int32)r.End2MYRelease);
                    }
                    Autodesk.Revit.DB.Parameter end2releaseMZ = beam.get_Parameter(BuiltInParameter.STRUCTURAL_TOP_RELEASE_MZ);
                    if (end2releaseMZ != null)
                    {
                        end2releaseMZ.Set((Int32)r.End2MZRelease);
                    }
                }
            }

            // totation parameter
            {
                // The bend direction angle is set whenever the parameter exists, even for members
                // that carry no rotation.
                Autodesk.Revit.DB.Parameter tot = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
                if (tot != null)
                {
                    // A NaN rotation counts as "not given" and is stored as 0; any other value is
                    // converted from base to interface angle units.
                    if (!double.IsNaN(m.Rotation))
                    {
                        tot.Set(SteelExtension.SteelUnits.BaseToInterfaceAngle(m.Rotation));
                    }
                    else
                    {
                        tot.Set(0d);
                    }
                }
            }

            // mark
            {
                // set comments (mark)
                Autodesk.Revit.DB.Parameter mark = beam.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                // The member's mark goes into the instance's Mark parameter when it has one.
                if (mark != null)
                {
                    mark.Set(m.Mark);
                }

                // return new full element
                return beam;
            }
        }

        /// <summary>
        /// Gets the reles.
        /// </summary>
        /// <param name="m">The m.</param>
        /// <returns></returns>
        private Releases GetReleases(SteelMemberFrame m)
        {
            // Builds the Releases data for both ends and classifies each end; nothing on the
            // member is changed.
            SteelMemberFrame mm = m;

            // collect releases data
            Releases r = new Releases();
            // Force fixities come from End1/End2 and moment fixities from End1R/End2R, each split
            // into X, Y and Z.
            r.End1FXRelease = mm.End1.X;
            r.End1FYRelease = mm.End1.Y;
            r.End1FZRelease = mm.End1.Z;
            r.End1MXRelease = mm.End1R.X;
            r.End1MYRelease = mm.End1R.Y;
            r.End1MZRelease = mm.End1R.Z;

            r.End2FXRelease = mm.End2.X;
            r.End2FYRelease = mm.End2.Y;
            r.End2FZRelease = mm.End2.Z;
            r.End2MXRelease = mm.End2R.X;
            r.End2MYRelease = mm.End2R.Y;
            r.End2MZRelease = mm.End2R.Z;

            // establish type of release displayed in Revit schedule tables
            if (r.End1FXRelease == SteelMemberFrame.Release.Fix && r.End1FYRelease == SteelMemberFrame.Release.Fix && r.End1FZRelease == SteelMemberFrame.Release.Fix && r.End1MXRelease == SteelMemberFrame.Release.Fix && r.End1MYRelease == SteelMemberFrame.Release.Fix && r.End1MZRelease == SteelMemberFrame.Release.Fix)
            {
                // All six components fixed gives Fixed.
                r.End1ReleaseType = Releases.ReleaseType.Fixed;
            }
            else if (r.End1FXRelease == SteelMemberFrame.Release.Fix && r.End1FYRelease == SteelMemberFrame.Release.Fix && r.End1FZRelease == SteelMemberFrame.Release.Fix && r.End1MXRelease == SteelMemberFrame.Release.Release && r.End1MYRelease == SteelMemberFrame.Release.Release && r.End1MZRelease == SteelMemberFrame.Release.Release)
            {
                // All three forces fixed and all three moments released gives Pinned.
                r.End1ReleaseType = Releases.ReleaseType.Pinned;
            }
            else if (r.End1FXRelease == SteelMemberFrame.Release.Fix && r.End1FYRelease == SteelMemberFrame.Release.Fix && r.End1FZRelease == SteelMemberFrame.Release.Fix && r.End1MXRelease == SteelMemberFrame.Release.Fix && r.End1MYRelease == SteelMemberFrame.Release.Release && r.End1MZRelease == SteelMemberFrame.Release.Release)
            {
                // Forces and MX fixed with MY and MZ released gives BendingMoment. The three
                // patterns cannot overlap, so the order of the tests does not matter.
                r.End1ReleaseType = Releases.ReleaseType.BendingMoment;
            }
            else
            {
                // Any other mix falls here. Example: forces fixed, MX fixed, MY released, MZ fixed
                // matches none of the patterns and becomes UserDefined, so CreateNewElement writes
                // all six components.
                r.End1ReleaseType = Releases.ReleaseType.UserDefined;
            }

            // End 2 is classified with the same three patterns, independently of end 1.
            if (r.End2FXRelease == SteelMemberFrame.Release.Fix && r.End2FYRelease == SteelMemberFrame.Release.Fix && r.End2FZRelease == SteelMemberFrame.Release.Fix && r.End2MXRelease == SteelMemberFrame.Release.Fix && r.End2MYRelease == SteelMemberFrame.Release.Fix && r.End2MZRelease == SteelMemberFrame.Release.Fix)
            {
                r.End2ReleaseType = Releases.ReleaseType.Fixed;
            }
            else if (r.End2FXRelease == SteelMemberFrame.Release.Fix && r.End2FYRelease == SteelMemberFrame.Release.Fix && r.End2FZRelease == SteelMemberFrame.Release.Fix && r.End2MXRelease == SteelMemberFrame.Release.Release && r.End2MYRelease == SteelMemberFrame.Release.Release && r.End2MZRelease == SteelMemberFrame.Release.Release)
            {
                r.End2ReleaseType = Releases.ReleaseType.Pinned;
            }
            else if (r.End2FXRelease == SteelMemberFrame.Release.Fix && r.End2FYRelease == SteelMemberFrame.Release.Fix && r.End2FZRelease == SteelMemberFrame.Release.Fix && r.End2MXRelease == SteelMemberFrame.Release.Fix && r.End2MYRelease == SteelMemberFrame.Release.Release && r.End2MZRelease == SteelMemberFrame.Release.Release)
            {
                r.End2ReleaseType = Releases.ReleaseType.BendingMoment;
            }
            else
            {
                r.End2ReleaseType = Releases.ReleaseType.UserDefined;
            }

            // The two ends can end up with different types, for example Fixed at end 1 and Pinned
            // at end 2.
            return r;
        }

        /// <summary>
        /// Inverts the member.
        /// </summary>
        /// <param name="m">The m.</param>
        /// <returns></returns>
        private SteelMemberFrame InvertMember(SteelMemberFrame m)
        {
            // Reverses the direction of a frame member in place. It swaps the points, the cutbacks
            // and the end fixities, and negates the orientation vector. The returned object is the
            // same instance that was passed in.
            SteelMemberFrame first_pom = m;
            // A throwaway member keeps the original values, so the swaps below read the old data
            // and not values that were just overwritten.
            SteelMemberFrame second_pom = new SteelMemberFrame(SteelExtension);

            // Points and end data are copied by assignment. The swap that follows moves these
            // values between the two ends of the original member.
            second_pom.StartPoint = first_pom.StartPoint;
            second_pom.EndPoint = first_pom.EndPoint;
            second_pom.End2 = first_pom.End2;
            second_pom.End2R = first_pom.End2R;
            second_pom.End1 = first_pom.End1;
            second_pom.End1R = first_pom.End1R;
            // The orientation is copied component by component into the helper's own vector, so
            // negating the original's components below still reads the old values.
            second_pom.OrientationVector.x = first_pom.OrientationVector.x;
            second_pom.OrientationVector.y = first_pom.OrientationVector.y;
            second_pom.OrientationVector.z = first_pom.OrientationVector.z;
            second_pom.StartCutback = first_pom.StartCutback;
            second_pom.EndCutback = first_pom.EndCutback;

            // Start and end are exchanged together with their cutbacks, so each cutback stays with
            // its physical end.
            first_pom.StartPoint = second_pom.EndPoint;
            first_pom.EndPoint = second_pom.StartPoint;
            first_pom.StartCutback = second_pom.EndCutback;
            first_pom.EndCutback = second_pom.StartCutback;
            // End fixities move with their ends: whatever was at end 2 becomes end 1, so the lower
            // end's data stays attached to it.
            first_pom.End1 = second_pom.End2;
            first_pom.End1R = second_pom.End2R;
            first_pom.End2 = second_pom.End1;
            first_pom.End2R = second_pom.End1R;
            // Negating each component flips the orientation along with the direction of travel.
            // Example: (0, 1, 0) becomes (0, −1, 0).
            first_pom.OrientationVector.x = -second_pom.OrientationVector.x;
            first_pom.OrientationVector.y = -second_pom.OrientationVector.y;
            first_pom.OrientationVector.z = -second_pom.OrientationVector.z;

            // The same object comes back, so the caller's reassignment of m changes nothing; the
            // input member itself has already been reversed.
            return first_pom;
        }
        #endregion
    }
}
