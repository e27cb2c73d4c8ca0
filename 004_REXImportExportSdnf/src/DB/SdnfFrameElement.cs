/*
 * Holds one frame member read from an SDNF frame-member packet as eleven record objects and
 * converts it into a SteelMemberFrame. The constructor creates every record with a back-reference
 * to this element, and the owning Packet10 supplies the linear unit used for length conversion.
 * ToSteelMember copies coordinates, cutbacks, offsets, identifiers, section data and end releases.
 * It then derives a rotation angle through CalculateRotation and, for arcs, a midpoint through
 * CalculatePointOnCurve. The remaining classes are property bags whose constructors set neutral
 * defaults, so every reference-typed property starts non-null.
 */
using System;

using REX.Common.Geometry;

namespace REX.ImportExport.Sdnf.DB
{
    /// <summary>
    /// Class that represents SDNF frame element and holds all information about it
    /// </summary>
    public class SdnfFrameElement
    {
        /// <summary>
        /// Records are created before Packet10 is assigned, and each keeps this element as its
        /// FrameElement. The packet must be non-null before ToSteelMember runs, because its
        /// LinearUnit drives every length and point conversion.
        /// </summary>
        public SdnfFrameElement(Packet10 packet)
        {
            Rec1 = new Record1(this);
            Rec2 = new Record2(this);
            Rec3 = new Record3(this);
            Rec4 = new Record4(this);
            Rec5 = new Record5(this);
            Rec6 = new Record6(this);
            Rec7 = new Record7(this);
            Rec8 = new Record8(this);
            Rec9 = new Record9(this);
            Rec10 = new Record10(this);
            Rec11 = new Record11(this);

            Packet10 = packet;
        }

        #region properties
        public Packet10 Packet10 { get; private set; }
        public Record1 Rec1 { get; private set; }
        public Record2 Rec2 { get; private set; }
        public Record3 Rec3 { get; private set; }
        public Record4 Rec4 { get; private set; }
        public Record5 Rec5 { get; private set; }
        public Record6 Rec6 { get; private set; }
        public Record7 Rec7 { get; private set; }
        public Record8 Rec8 { get; private set; }
        public Record9 Rec9 { get; private set; }
        public Record10 Rec10 { get; private set; }
        public Record11 Rec11 { get; private set; }
        /// <summary>
        /// Settable from outside; when true, ToSteelMember also computes PointOnCurve from Rec3's
        /// arc data, otherwise Rec3 is not read.
        /// </summary>
        public bool IsArc { get; set; }
        #endregion

        /// <summary>
        /// Converts SDNF frame element to steel member
        /// </summary>
        /// <returns>SteelMemberFrame representing this element</returns>
        public REX.ImportExport.Steel.SteelMemberFrame ToSteelMember(SdnfExtension extension)
        {
            REX.ImportExport.Steel.SteelMemberFrame ret = new REX.ImportExport.Steel.SteelMemberFrame(extension);

            // Length and point conversions take the packet's linear unit, while angle conversion
            // takes no unit argument.
            Func<double, double> DoBaseLength = (parameter) => extension.SdnfUnits.SdnfToBaseLength(parameter, Packet10.LinearUnit);
            Func<REXxyz, REXxyz> DoBaseXyz = (parameter) => extension.SdnfUnits.SdnfToBaseXyz(parameter, Packet10.LinearUnit);
            Func<double, double> DoBaseAngle = (parameter) => extension.SdnfUnits.SdnfToBaseAngle(parameter);

            ret.IsArc = this.IsArc;

            // Start, end, cutbacks and the z offset go through unit conversion, whereas the
            // orientation vector below is copied unconverted.
            ret.StartPoint.x = DoBaseLength(Rec4.StartCoordinates.x);
            ret.StartPoint.y = DoBaseLength(Rec4.StartCoordinates.y);
            ret.StartPoint.z = DoBaseLength(Rec4.StartCoordinates.z);

            ret.EndPoint.x = DoBaseLength(Rec4.EndCoordinates.x);
            ret.EndPoint.y = DoBaseLength(Rec4.EndCoordinates.y);
            ret.EndPoint.z = DoBaseLength(Rec4.EndCoordinates.z);

            ret.StartCutback = DoBaseLength(Rec4.StartCutbacks);
            ret.EndCutback = DoBaseLength(Rec4.EndCutbacks);

            // Only the z component of the start offset is carried over; Rec6.EndOffset and the
            // other start offset components are not used here.
            ret.ZOffset = DoBaseLength(Rec6.StartOffset.z);


            ret.OrientationVector.x = Rec4.OrientationVector.x;
            ret.OrientationVector.y = Rec4.OrientationVector.y;
            ret.OrientationVector.z = Rec4.OrientationVector.z;

            // int.TryParse leaves mId at 0 when MemberId is not an integer, so a non-numeric id
            // such as "B12" gives Id 0, the same as the default "0".
            int mId = 0;
            int.TryParse(Rec1.MemberId, out mId);
            ret.Id = mId;

            ret.Mark = Rec1.PieceMark;

            // Maps the SDNF member type onto the steel enum value of the same name; a Type value
            // outside the six listed cases leaves ret.Type as the SteelMemberFrame constructor set
            // it.
            switch (Rec1.Type)
            {
                case LinearMemberType.beam:
                    ret.Type = REX.ImportExport.Steel.SteelMemberFrame.LinearMemberType.beam;
                    break;
                case LinearMemberType.column:
                    ret.Type = REX.ImportExport.Steel.SteelMemberFrame.LinearMemberType.column;
                    break;
                case LinearMemberType.brace:
                    ret.Type = REX.ImportExport.Steel.SteelMemberFrame.LinearMemberType.brace;
                    break;
                case LinearMemberType.HBrace:
                    ret.Type = REX.ImportExport.Steel.SteelMemberFrame.LinearMemberType.HBrace;
                    break;
                case LinearMemberType.VBrace:
                    ret.Type = REX.ImportExport.Steel.SteelMemberFrame.LinearMemberType.VBrace;
                    break;
                case LinearMemberType.none:
                    ret.Type = REX.ImportExport.Steel.SteelMemberFrame.LinearMemberType.none;
                    break;
            }

            ret.SectionSize = Rec2.SectionSize;
            ret.MaterialName = Rec2.Grade;

            // calculate rotation
            ret.Rotation = CalculateRotation(Rec4.StartCoordinates, Rec4.EndCoordinates,
                Rec4.OrientationVector, extension.SdnfUnits.SdnfToBaseAngle(Rec2.Rotation));

            // Each of the twelve release components maps by its integer value: zero becomes
            // noRelease and any nonzero value becomes relFirst, so distinct nonzero SDNF release
            // kinds all collapse to relFirst.
            ret.End1.X = ((int)Rec7.End1.X == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;
            ret.End1.Y = ((int)Rec7.End1.Y == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;
            ret.End1.Z = ((int)Rec7.End1.Z == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;

            ret.End1R.X = ((int)Rec7.End1R.X == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;
            ret.End1R.Y = ((int)Rec7.End1R.Y == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;
            ret.End1R.Z = ((int)Rec7.End1R.Z == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;

            ret.End2.X = ((int)Rec7.End2.X == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;
            ret.End2.Y = ((int)Rec7.End2.Y == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;
            ret.End2.Z = ((int)Rec7.End2.Z == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;

            ret.End2R.X = ((int)Rec7.End2R.X == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;
            ret.End2R.Y = ((int)Rec7.End2R.Y == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;
            ret.End2R.Z = ((int)Rec7.End2R.Z == 0) ? REX.ImportExport.Steel.SteelMemberFrame.Release.noRelease :
                REX.ImportExport.Steel.SteelMemberFrame.Release.relFirst;

            // Arc points are converted to base units first, but the plane normal is passed
            // unconverted; the sweep goes through angle conversion and is then compared against
            // 360 and 180 inside CalculatePointOnCurve, so it is treated as degrees there.
            if (ret.IsArc)
            {
                ret.PointOnCurve = CalculatePointOnCurve(
                    DoBaseXyz(Rec4.StartCoordinates),
                    DoBaseXyz(Rec4.EndCoordinates),
                    DoBaseXyz(Rec3.CenterOfArc),
                    Rec3.ArcPlaneNormal,
                    DoBaseAngle(Rec3.Sweep)
                    );
            }

            return ret;
        }

        // gets start point, end point, center point, arc plane normal and sweep of arc

        #region CalculatePointOnCurve
        internal REXxyz CalculatePointOnCurve(
            REXxyz sPoint, REXxyz ePoint, REXxyz center, REXxyz arcPlaneNormal, double sweep)
        {
            // Returns the midpoint of the arc from sPoint to ePoint around center. 2c − e − s is
            // the sum of the vectors from each endpoint to the center, pointing away from the
            // chord midpoint toward the middle of the longer arc. It is flipped for sweeps under
            // 180 and scaled by the radius. Example: center (0,0,0), start (1,0,0), end (0,1,0),
            // sweep 90 gives (−1,−1,0), normalized (−0.707,−0.707,0), flipped to (0.707,0.707,0),
            // radius 1, so the point at 45 degrees.
            REXxyz result = new REXxyz(0, 0, 0);

            // Only values above 360 are wrapped, e.g. 450 becomes 90; exactly 360 and negative
            // sweeps pass unchanged. The sweep is used only for the 180 test below.
            if (sweep > 360)
            {
                sweep %= 360;
            }

            result.x = 2d * center.x - ePoint.x - sPoint.x;
            result.y = 2d * center.y - ePoint.y - sPoint.y;
            result.z = 2d * center.z - ePoint.z - sPoint.z;

            double vectorLength = System.Math.Sqrt(result.x * result.x + result.y * result.y + result.z * result.z);

            // test for mirrored arc; a half circle's rounding residue counts as zero
            if (REXGeomUtilityBase.IsEqual(vectorLength, 0))
            {
                // Endpoints lie opposite each other, so the sum vector vanishes and gives no
                // direction; instead the point is center + arcPlaneNormal × (start − center), a
                // quarter turn about the normal. Example: center at origin, start (1,0,0), normal
                // (0,0,1) gives (0,1,0). The point lies on the circle only when the normal has
                // unit length, and which side is chosen follows the normal's sign; a zero normal
                // returns the center.
                REXxyz tmp = new REXxyz();
                tmp.x = sPoint.x - center.x;
                tmp.y = sPoint.y - center.y;
                tmp.z = sPoint.z - center.z;

                result.x = arcPlaneNormal.y * tmp.z - arcPlaneNormal.z * tmp.y;
                result.y = arcPlaneNormal.z * tmp.x - arcPlaneNormal.x * tmp.z;
                result.z = arcPlaneNormal.x * tmp.y - arcPlaneNormal.y * tmp.x;

                result.x += center.x;
                result.y += center.y;
                result.z += center.z;

                return result;
            }

            result.x = result.x / vectorLength;
            result.y = result.y / vectorLength;
            result.z = result.z / vectorLength;

            if (sweep < 180)
            {
                // Each component is read before it is overwritten, so the negation is correct
                // whether tmp is a copy of result or the same object.
                REXxyz tmp = result;
                result.x = -tmp.x;
                result.y = -tmp.y;
                result.z = -tmp.z;
            }

            // vectorLength is reused for the radius, taken from the start point only; the end
            // point's distance does not enter.
            vectorLength = System.Math.Sqrt((sPoint.x - center.x) * (sPoint.x - center.x) + (sPoint.y - center.y) * (sPoint.y - center.y) +
                (sPoint.z - center.z) * (sPoint.z - center.z));

            result.x *= vectorLength;
            result.y *= vectorLength;
            result.z *= vectorLength;

            result.x += center.x;
            result.y += center.y;
            result.z += center.z;

            return result;
        }
        #endregion

        #region Rotation
        /// <summary>
        /// Calculates rotation angle in degrees: the angle between the orientation vector direction and
        /// the reference direction of the member, increased by the given rotation.
        /// </summary>
        internal double CalculateRotation(REXxyz start, REXxyz end, REXxyz orientation, double rotation)
        {
            double angle;
            REXxyz memberVec = new REXxyz();
            REXxyz memberVecInPlane = new REXxyz();
            REXxyz cross1 = new REXxyz();
            REXxyz normal = new REXxyz();
            REXxyz normDir = new REXxyz();

            // memberVec is the member's horizontal projection with z forced to 0, while
            // memberVecInPlane is the full 3D member vector.
            memberVec.x = end.x - start.x;
            memberVec.y = end.y - start.y;
            memberVec.z = 0.0;

            memberVecInPlane.x = end.x - start.x;
            memberVecInPlane.y = end.y - start.y;
            memberVecInPlane.z = end.z - start.z;

            // member × (orientation × member) is the part of the orientation vector perpendicular
            // to the member, here normalized. Example: member along +x with orientation (0,0,1)
            // gives cross1 (0,1,0) and normDir (0,0,1).
            cross1 = REXGeomUtilityBase.CrossProduct(orientation, memberVecInPlane);
            normDir = (REXGeomUtilityBase.CrossProduct(memberVecInPlane, cross1)).GetUnitVector();

            // Horizontal members, including zero-length ones since their z values are equal,
            // measure against global Z; the example above gives angle 0, so the result equals
            // rotation.
            if (REXGeomUtilityBase.IsEqual(end.z, start.z))
            {
                angle = REXGeomUtilityBase.AngleBetweenVect(new REXxyz(0, 0, 1), normDir);
            }
            else if (REXGeomUtilityBase.IsEqual(end.x, start.x) && REXGeomUtilityBase.IsEqual(end.y, start.y))
            {
                // Reached only when z differs, so a member with equal x and y here is vertical and
                // measures against global Y.
                angle = REXGeomUtilityBase.AngleBetweenVect(new REXxyz(0, 1, 0), normDir);
            }
            else
            {
                // For inclined members the reference is the perpendicular to the member inside the
                // vertical plane containing it. memberVec.z is 0, so this tests whether the member
                // descends, and swapping the cross product order keeps the reference pointing
                // upward. Example: ascending (1,0,1) gives cross1 (0,1,0) and normal (−1,0,1)/√2;
                // descending (1,0,−1) gives cross1 (0,1,0) and normal (1,0,1)/√2, both with
                // positive z.
                if (memberVec.z > memberVecInPlane.z)
                {
                    cross1 = REXGeomUtilityBase.CrossProduct(memberVec, memberVecInPlane);
                }
                else
                {
                    cross1 = REXGeomUtilityBase.CrossProduct(memberVecInPlane, memberVec);
                }
                normal = (REXGeomUtilityBase.CrossProduct(memberVecInPlane, cross1)).GetUnitVector();
                // When the angle between normDir and the reference comes out NaN, this branch
                // falls back to 0, so the returned value is just rotation.
                if (!double.IsNaN(REXGeomUtilityBase.AngleBetweenVect(normDir, normal)))
                {
                    angle = REXGeomUtilityBase.AngleBetweenVect(normDir, normal);
                }
                else
                {
                    angle = 0;
                }
            }
            // The AngleBetweenVect result is treated as radians and turned into degrees before the
            // already converted Rec2 rotation is added.
            angle = angle * 180.0 / System.Math.PI;
            return angle + rotation;
        }
        #endregion
    }

    /// <summary>
    /// Base for the eleven record types; it only stores the owning frame element passed in by the
    /// SdnfFrameElement constructor.
    /// </summary>
    public class Record
    {
        public Record(SdnfFrameElement packet)
        {
            FrameElement = packet;
        }

        public SdnfFrameElement FrameElement { get; private set; }
    }

    public class Record1 : Record
    {
        public Record1(SdnfFrameElement packet) : base(packet)
        {
            // MemberId defaults to "0", which ToSteelMember parses to Id 0; Type defaults to none,
            // which maps to the steel none type.
            MemberId = "0";
            CardinalPoint = 0;
            Status = 0;
            MemberClass = 0;
            Type = LinearMemberType.none;
            PieceMark = String.Empty;
            RevisionNumber = 0;
        }
        public string MemberId { get; set; }
        public Int32 CardinalPoint { get; set; }
        public Int32 Status { get; set; }
        public Int32 MemberClass { get; set; }
        public LinearMemberType Type { get; set; }
        public string PieceMark { get; set; }
        public Int32 RevisionNumber { get; set; }
    }
    public class Record2 : Record
    {
        public Record2(SdnfFrameElement packet) : base(packet)
        {
            SectionSize = String.Empty;
            Grade = String.Empty;
            // Rotation is converted by ToSteelMember and added to the computed angle; the mirror
            // flags are not read by ToSteelMember.
            Rotation = 0;
            MirrorXAxis = 0;
            MirrorYAxis = 0;
        }

        public string SectionSize { get; set; }
        public string Grade { get; set; }
        public double Rotation { get; set; }
        public Int32 MirrorXAxis { get; set; }
        public Int32 MirrorYAxis { get; set; }
    }
    public class Record3 : Record
    {
        public Record3(SdnfFrameElement packet) : base(packet)
        {
            // Read only when the element's IsArc is true; with the zero normal default, the
            // half-circle case in CalculatePointOnCurve returns the center itself.
            CenterOfArc = new REXxyz(0, 0, 0);
            StartAngle = 0;
            Sweep = 0;
            ArcPlaneNormal = new REXxyz(0, 0, 0);
        }

        public REXxyz CenterOfArc { get; set; }
        public double StartAngle { get; set; }
        public double Sweep { get; set; }
        public REXxyz ArcPlaneNormal { get; set; }
    }
    public class Record4 : Record
    {
        public Record4(SdnfFrameElement packet) : base(packet)
        {
            // All three vectors start at the origin, so with defaults the member has zero length
            // and takes the horizontal branch of CalculateRotation.
            OrientationVector = new REXxyz(0, 0, 0);
            StartCoordinates = new REXxyz(0, 0, 0);
            EndCoordinates = new REXxyz(0, 0, 0);
            StartCutbacks = 0;
            EndCutbacks = 0;
        }

        public REXxyz OrientationVector { get; set; }
        public REXxyz StartCoordinates { get; set; }
        public REXxyz EndCoordinates { get; set; }
        public double StartCutbacks { get; set; }
        public double EndCutbacks { get; set; }
    }
    public class Record5 : Record
    {
        public Record5(SdnfFrameElement packet) : base(packet)
        {
            // These cross-section offsets are not read by ToSteelMember.
            XCrossSectionOffset = 0;
            YCrossSectionOffset = 0;
        }

        public double XCrossSectionOffset { get; set; }
        public double YCrossSectionOffset { get; set; }
    }
    public class Record6 : Record
    {
        public Record6(SdnfFrameElement packet) : base(packet)
        {
            // Only StartOffset.z is used by ToSteelMember, as the member's ZOffset after length
            // conversion.
            StartOffset = new REXxyz(0, 0, 0);
            EndOffset = new REXxyz(0, 0, 0);
        }

        public REXxyz StartOffset { get; set; }
        public REXxyz EndOffset { get; set; }
    }
    public class Record7 : Record
    {
        public Record7(SdnfFrameElement packet) : base(packet)
        {
            // All twelve components start as Release.NoRelease; ToSteelMember maps each by its
            // integer value, zero versus nonzero.
            End1 = new ReleasesVector(Release.NoRelease, Release.NoRelease, Release.NoRelease);
            End1R = new ReleasesVector(Release.NoRelease, Release.NoRelease, Release.NoRelease);
            End2 = new ReleasesVector(Release.NoRelease, Release.NoRelease, Release.NoRelease);
            End2R = new ReleasesVector(Release.NoRelease, Release.NoRelease, Release.NoRelease);
        }

        public ReleasesVector End1 { get; set; }
        public ReleasesVector End1R { get; set; }
        public ReleasesVector End2 { get; set; }
        public ReleasesVector End2R { get; set; }
    }
    public class Record8 : Record
    {
        public Record8(SdnfFrameElement packet) : base(packet)
        {
            // Dates and times are kept as strings with empty defaults; ToSteelMember does not read
            // this record.
            FabricatorId = 0;
            PrebuyMark = String.Empty;
            Subtype = 0;
            CreationDate = String.Empty;
            CreationTime = String.Empty;
            ModificationDate = String.Empty;
            ModificationTime = String.Empty;
            Updated = 0;
            ApprovalStatus = 0;
        }

        public Int32 FabricatorId { get; set; }
        public string PrebuyMark { get; set; }
        public Int32 Subtype { get; set; }
        public string CreationDate { get; set; }
        public string CreationTime { get; set; }
        public string ModificationDate { get; set; }
        public string ModificationTime { get; set; }
        public Int32 Updated { get; set; }
        public Int32 ApprovalStatus { get; set; }
    }
    public class Record9 : Record
    {
        public Record9(SdnfFrameElement packet) : base(packet)
        {
            // ToSteelMember reads none of Record9, Record10 or Record11; their values stay on the
            // frame element only.
            ConnectionAtEnd1 = 0;
            End1 = new IntVector(0, 0, 0);
            ConnectionAtEnd2 = 0;
            End2 = new IntVector(0, 0, 0);
            ConnectionConfiguration = 0;
            Assembly = new IntVector(0, 0, 0);
        }

        public Int32 ConnectionAtEnd1 { get; set; }
        public IntVector End1 { get; set; }
        public Int32 ConnectionAtEnd2 { get; set; }
        public IntVector End2 { get; set; }
        public Int32 ConnectionConfiguration { get; set; }
        public IntVector Assembly { get; set; }
    }
    public class Record10 : Record
    {
        public Record10(SdnfFrameElement packet) : base(packet)
        {
            Material = Materials.Steel;
            Coatings = 0;
            FireproofingThickness = 0;
            FireproofingDescription = FireproofingDescriptions.None;
            FireproofingType = FireproofingTypes.None;
            FireproofingStart = 0;
            FireproofingEnd = 0;
        }

        public Materials Material { get; set; }
        public Int32 Coatings { get; set; }
        public double FireproofingThickness { get; set; }
        public FireproofingDescriptions FireproofingDescription { get; set; }
        public FireproofingTypes FireproofingType { get; set; }
        public double FireproofingStart { get; set; }
        public double FireproofingEnd { get; set; }
    }
    public class Record11 : Record
    {
        public Record11(SdnfFrameElement packet) : base(packet)
        {
            FabricatorNote = 0;
            UserAtribute1 = 0;
            UserAtribute2 = 0;
            UserAtribute3 = 0;
            UserAtribute4 = 0;
            UserAtribute5 = 0;
        }

        public Int32 FabricatorNote { get; set; }
        public Int32 UserAtribute1 { get; set; }
        public Int32 UserAtribute2 { get; set; }
        public Int32 UserAtribute3 { get; set; }
        public Int32 UserAtribute4 { get; set; }
        public Int32 UserAtribute5 { get; set; }
    }

    public class ReleasesVector
    {
        public ReleasesVector(Release x, Release y, Release z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Release X { get; set; }
        public Release Y { get; set; }
        public Release Z { get; set; }
    }
    /// <summary>
    /// Integer triple used by Record9 for the end and assembly values, each component starting at 0
    /// there.
    /// </summary>
    public class IntVector
    {
        public IntVector(Int32 m1, Int32 m2, Int32 m3)
        {
            Member1 = m1;
            Member2 = m2;
            Member3 = m3;
        }

        public Int32 Member1 { get; set; }
        public Int32 Member2 { get; set; }
        public Int32 Member3 { get; set; }
    }
}
