/*
 * Tests SDNF reading below the Revit host, with no command data. LoadedExtension loads a Data file
 * into SdnfData and then calls ConvertPackets, which fills the frame and grid lists from the
 * packets. Other tests call single steps directly: ToSteelMember on a hand-built arc element, the
 * XSdnfReader on an XDocument produced by SdnfToXSdnfParse, unit naming and conversion through
 * SdnfUnits, and type classification through LinearMemberVaidation.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.REX.Common;
using REX.Common;
using REX.ImportExport.Sdnf;
using REX.ImportExport.Sdnf.DB;
using REX.ImportExport.Steel;
using Xunit;

namespace Sdnf.Tests
{
    public class SdnfReadingTests
    {
        private const double Feet = 0.3048;

        /// <summary>
        /// Load must succeed and ConvertPackets must follow it, because the member lists stay empty
        /// until conversion.
        /// </summary>
        private static SdnfExtension LoadedExtension(string file)
        {
            // Null command data is enough, because reading never touches a Revit document.
            var extension = new SdnfExtension(new REXApplication(REXInterfaceType.Revit, null));
            Assert.True(extension.SdnfData.Load(Path.Combine("Data", file)));
            extension.SdnfData.ConvertPackets();
            return extension;
        }

        /// <summary>
        /// Each coordinate is compared to six decimal places.
        /// </summary>
        private static void AssertXyz(double x, double y, double z, REX.Common.Geometry.REXxyz p)
        {
            Assert.Equal(x, p.x, 6);
            Assert.Equal(y, p.y, 6);
            Assert.Equal(z, p.z, 6);
        }

        [Fact]
        public void FileIsReadIntoHeaderFramesCurvedMembersAndGrids()
        {
            SdnfExtension extension = LoadedExtension("shelter.sdnf");
            SdnfData data = extension.SdnfData;

            // The version is detected from the file: 3.0 here, 2.0 for members-v2.sdnf.
            Assert.Equal(SdnfExtension.SdnfVersion.SDNF_Version_3__0, extension.SdnfVersionMode);
            Assert.Equal("Steel Works Ltd", data.Packet00.EngineerinFirmId);
            Assert.Equal("City Council", data.Packet00.ClientId);
            Assert.Equal("Bus Shelter", data.Packet00.StructureId);
            Assert.Equal("P-100", data.Packet00.ProjectId);
            Assert.Equal("10:30", data.Packet00.Time);
            Assert.Equal(2, data.Packet00.RevisionNumber);
            Assert.Equal("For approval", data.Packet00.IssueCode);
            Assert.Equal("EC3", data.Packet00.DesignCode);

            List<SteelMemberFrame> frames = data.SteelFrameMembers;
            Assert.Equal(new[] { "B1", "C1", "V1", "R1" }, frames.Select(f => f.Mark));
            Assert.Equal(new[] { SteelMemberFrame.LinearMemberType.beam, SteelMemberFrame.LinearMemberType.column, SteelMemberFrame.LinearMemberType.brace, SteelMemberFrame.LinearMemberType.beam }, frames.Select(f => f.Type).ToArray());
            Assert.Equal(new[] { "IPE 200", "HEA 200", "L 100x100x10", "IPE 300" }, frames.Select(f => f.SectionSize));
            // Grades are kept per member, so the same file yields three different grades.
            Assert.Equal(new[] { "S355", "S275", "S235", "S355" }, frames.Select(f => f.MaterialName));

            SteelMemberFrame beam = frames[0];
            AssertXyz(0, 0, 3, beam.StartPoint);
            AssertXyz(6, 0, 3, beam.EndPoint);
            // For B1 the translational X end is held while the rotational X at end 1 and the
            // rotational Z at end 2 are released.
            Assert.Equal(SteelMemberFrame.Release.NoRelease, beam.End1.X);
            Assert.Equal(SteelMemberFrame.Release.Release, beam.End1R.X);
            Assert.Equal(SteelMemberFrame.Release.Release, beam.End2R.Z);
            Assert.Equal(0.0, beam.Rotation, 6);
            // Rotation stays in degrees here; the import turns it into radians.
            Assert.Equal(90.0, frames[1].Rotation, 6);
            Assert.Equal(15.0, frames[2].Rotation, 6);
            Assert.Equal(SteelMemberFrame.Release.NoRelease, frames[2].End1R.X);
            Assert.Equal(SteelMemberFrame.Release.Release, frames[2].End1R.Z);

            SteelMemberFrame curved = frames[3];
            Assert.True(curved.IsArc);
            Assert.False(beam.IsArc);
            // h = 3 / √2 ≈ 2.1213, so (h, h) lies at distance 3 from the z axis at 45°.
            double h = 3 / System.Math.Sqrt(2);
            AssertXyz(h, h, 3, curved.PointOnCurve);

            Assert.Equal(new[] { "A", "1" }, data.SteelGridMembers.Select(g => g.Label));
            // The grid end's y equals 10 / 0.3048 ≈ 32.808, while the member points above compare
            // in the file's metres.
            AssertXyz(0, 10 / Feet, 0, data.SteelGridMembers[0].EndPoint);
        }

        [Fact]
        public void HalfCircleWhoseChordEndsLeaveARoundingResidueGetsItsPointOnTheArc()
        {
            // Only the arc records are filled in by hand; no file is read.
            var element = new SdnfFrameElement(new Packet10 { LinearUnit = LinearUnits.meters }) { IsArc = true };
            element.Rec3.CenterOfArc = new REX.Common.Geometry.REXxyz(0.3, 0, 3);
            element.Rec3.Sweep = 180;
            element.Rec3.ArcPlaneNormal = new REX.Common.Geometry.REXxyz(0, 0, 1);
            element.Rec4.StartCoordinates = new REX.Common.Geometry.REXxyz(0.1, 0, 3);
            // Centre 0.3 with ends 0.1 and 0.5 gives radius 0.2 and a 180° sweep about +z from
            // angle 180°. The middle lies at 270°, which is (0.3, −0.2, 3).
            element.Rec4.EndCoordinates = new REX.Common.Geometry.REXxyz(0.5, 0, 3);

            AssertXyz(0.3, -0.2, 3, element.ToSteelMember(new SdnfExtension(new REXApplication(REXInterfaceType.Revit, null))).PointOnCurve);
        }

        [Fact]
        public void Version2FileStepsSixRecordsPerMemberAndConvertsItsUnit()
        {
            SdnfExtension extension = LoadedExtension("members-v2.sdnf");
            SdnfData data = extension.SdnfData;

            Assert.Equal(SdnfExtension.SdnfVersion.SDNF_Version_2__0, extension.SdnfVersionMode);
            Assert.Equal(LinearUnits.millimeters, data.Packet10.LinearUnit);
            // Only B1 and P1 appear, so each member is read as one block of records and not split
            // or merged.
            Assert.Equal(new[] { "B1", "P1" }, data.SteelFrameMembers.Select(f => f.Mark));
            // The file is in millimetres, yet the points compare in metres after conversion.
            AssertXyz(6, 0, 3, data.SteelFrameMembers[0].EndPoint);
            AssertXyz(6, 0, 0, data.SteelFrameMembers[1].StartPoint);
        }

        [Fact]
        public void PacketsMissingFromTheFileOrNotChosenGiveNoMembers()
        {
            SdnfExtension extension = LoadedExtension("members-v2.sdnf");
            SdnfData data = extension.SdnfData;

            // HasPacket takes the packet number as a string.
            Assert.True(data.HasPacket("10"));
            Assert.False(data.HasPacket("50"));
            // Packets absent from the file are empty rather than null.
            Assert.Empty(data.Packet60.Members);
            Assert.Empty(data.SteelGridMembers);

            data.ImportFrames = false;
            // Converting again with ImportFrames off empties the frame list, so ConvertPackets
            // rebuilds the list and does not append to it.
            data.ConvertPackets();
            Assert.Empty(data.SteelFrameMembers);

            // Load returns false for a missing file, and packet 10 has no members afterwards, even
            // though a file was loaded before.
            Assert.False(data.Load(Path.Combine("Data", "no-such-file.sdnf")));
            Assert.Empty(data.Packet10.Members);
        }

        [Fact]
        public void BadNumberIsReadAsZeroAndLoggedAsBadRecord()
        {
            XDocument doc = new SdnfToXSdnfParse().Parse(Path.Combine("Data", "members-v2.sdnf"));
            var reader = new XSdnfReader();

            Packet10 packet = reader.Packet10Deserialize(doc, 6);

            // The private badRecords list is reached by reflection; exactly one entry is logged
            // for this file.
            var bad = (List<KeyValuePair<int, int>>)typeof(XSdnfReader).GetField("badRecords", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reader);
            Assert.Equal(new[] { new KeyValuePair<int, int>(11, 1) }, bad);
            // The unparsable offset reads as 0.0, and the rest of the packet is still read.
            Assert.Equal(0.0, packet.Members[1].Rec5.XCrossSectionOffset);
        }

        /// <summary>
        /// Builds a minimal packet 10 whose single record has the unit name as Item_1.
        /// </summary>
        private static LinearUnits UnitOf(string name)
        {
            var doc = new XDocument(new XElement("Packets", new XElement("Packet", new XAttribute("Id", "10"),
                new XElement("Record", new XAttribute("Id", "1"), new XElement("Item_1", name), new XElement("Item_2", "0")))));
            return new XSdnfReader().Packet10Deserialize(doc, 6).LinearUnit;
        }

        [Fact]
        public void UnitNamesAreMatchedInSingularOrPluralAndUnknownConvertsAsMetres()
        {
            Assert.Equal(LinearUnits.feet, UnitOf("foot"));
            Assert.Equal(LinearUnits.inches, UnitOf("inches"));
            Assert.Equal(LinearUnits.meters, UnitOf("meter"));
            // Matching is case sensitive, so "Meters" is unknown while "meter" matches.
            Assert.Equal(LinearUnits.unknown, UnitOf("Meters"));

            var units = new SdnfExtension(new REXApplication(REXInterfaceType.Revit, null)).SdnfUnits;
            Assert.Equal(0.3048, units.SdnfToBaseLength(1, LinearUnits.feet), 9);
            Assert.Equal(0.0254, units.SdnfToBaseLength(1, LinearUnits.inches), 9);
            // Unknown units convert with factor 1, like metres: 2 gives 2.0.
            Assert.Equal(2.0, units.SdnfToBaseLength(2, LinearUnits.unknown), 9);
        }

        /// <summary>
        /// Only the declared type and the two end points are set, so the classification rests on
        /// geometry alone.
        /// </summary>
        private static LinearMemberType Classified(LinearMemberType declared, double x1, double y1, double z1, double x2, double y2, double z2)
        {
            var element = new SdnfFrameElement(new Packet10());
            element.Rec1.Type = declared;
            element.Rec4.StartCoordinates = new REX.Common.Geometry.REXxyz(x1, y1, z1);
            element.Rec4.EndCoordinates = new REX.Common.Geometry.REXxyz(x2, y2, z2);
            return new XSdnfReader().LinearMemberVaidation(element);
        }

        [Fact]
        public void ColumnWithLevelEndsIsBeamAndVerticalMemberIsColumn()
        {
            // A column with both ends at z 3 is level and becomes a beam.
            Assert.Equal(LinearMemberType.beam, Classified(LinearMemberType.column, 0, 0, 3, 5, 0, 3));
            // Ends at different heights keep the column even when it leans, as x also changes from
            // 0 to 1.
            Assert.Equal(LinearMemberType.column, Classified(LinearMemberType.column, 0, 0, 0, 1, 0, 3));
            // A declared beam with equal x and y at both ends is vertical and becomes a column.
            Assert.Equal(LinearMemberType.column, Classified(LinearMemberType.beam, 2, 2, 0, 2, 2, 4));
            Assert.Equal(LinearMemberType.beam, Classified(LinearMemberType.VBrace, 0, 0, 3, 0, 5, 3));
            // A sloping HBrace keeps its declared type.
            Assert.Equal(LinearMemberType.HBrace, Classified(LinearMemberType.HBrace, 0, 0, 0, 4, 0, 3));
        }
    }
}
