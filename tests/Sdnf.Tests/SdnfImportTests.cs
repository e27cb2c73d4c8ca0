/*
 * Runs the SDNF extension end to end through the REX framework and then inspects the Revit
 * document it changed. Import builds the extension with REXFramework.Create and calls
 * REXFramework.Run with a callback. The callback shows the form, loads a file from the Data folder
 * into its one ProjectDataSubControl and returns OK. Every test in a class instance shares one
 * UIDocument, so a second Import in the same test sees the elements and the stored record the
 * first one left. A selection plus a queued message-box answer drives the replace-or-cancel path,
 * and LoadFromHost on ProjectInformation reads back what was stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.REX.Common;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using REX.Common;
using REX.ImportExport.Sdnf;
using REX.ImportExport.Sdnf.Resources.Dialogs;
using REX.ImportExport.Steel;
using Xunit;

namespace Sdnf.Tests
{
    /// <summary>The SDNF extension run as the host starts it: through the framework, with the file picked in its dialog.</summary>
    public class SdnfImportTests
    {
        /// <summary>
        /// Metres per foot. Dividing a metre value by it gives the document's feet, for example 6 /
        /// 0.3048 ≈ 19.685.
        /// </summary>
        private const double Feet = 0.3048;
        /// <summary>
        /// xUnit makes a new class instance per test, so each test starts with an empty document,
        /// while imports repeated inside one test build on each other.
        /// </summary>
        private readonly UIDocument ui = new UIDocument(new Document());

        private Document Doc { get { return ui.Document; } }

        /// <summary>
        /// Depth-first walk that yields each descendant of type T before its own children; root
        /// itself is never yielded.
        /// </summary>
        private static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T t) yield return t;
                // The recursion reaches controls nested in panels or pages, which a walk of
                // root.Controls alone would miss.
                foreach (T inner in All<T>(c)) yield return inner;
            }
        }

        /// <summary>Answers the next message box with OK, as a user confirming it, or with the answer given.</summary>
        private static void ConfirmNextMessageBox(DialogResult answer = DialogResult.OK)
        {
            // Started before the call that opens the box. A WinForms timer ticks from the UI
            // thread's message loop, which the modal box keeps running.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Polls every 50 ms until an open form whose type name contains "MessageBox"
                // exists; until then the tick does nothing.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (box == null) return;
                // Disposing stops further ticks, so only the first box found gets this answer.
                timer.Dispose();
                // Setting DialogResult on a modal form closes it with that result.
                box.DialogResult = answer;
            };
            timer.Start();
        }

        /// <summary>
        /// shown, when given, collects the texts of every text box and every enabled check box
        /// after the load. run is the value Run is expected to return, false where the warning is
        /// cancelled.
        /// </summary>
        private SdnfExtension Import(string file, List<string> shown = null, bool run = true)
        {
            var application = new REXApplication(REXInterfaceType.Revit, new ExternalCommandData(new UIApplication(ui)));
            var extension = (SdnfExtension)REXFramework.Create(typeof(SdnfExtension), application);
            bool ran = REXFramework.Run(extension, form =>
            {
                // The form is shown and pending messages are processed before its controls are
                // searched and filled, as a user would see it.
                form.Show();
                Application.DoEvents();
                // Single throws unless exactly one ProjectDataSubControl exists. The path is
                // relative to the working directory's Data folder.
                All<ProjectDataSubControl>(form).Single().LoadFile(Path.Combine("Data", file));
                // Read after the load, so the list holds what the file filled in. Disabled check
                // boxes are left out, so only the packets offered for import appear.
                shown?.AddRange(All<TextBox>(form).Select(t => t.Text).Concat(All<CheckBox>(form).Where(c => c.Enabled).Select(c => c.Text)));
                // OK plays the user accepting the dialog, which lets the run go on to the import.
                return DialogResult.OK;
            });
            // Checked inside the helper so every caller verifies whether the run went ahead.
            Assert.Equal(run, ran);
            return extension;
        }

        private FamilyInstance Member(string mark)
        {
            // Single also proves the mark was created exactly once; a missing or repeated mark
            // throws.
            return Doc.Elements.OfType<FamilyInstance>().Single(i => i.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString() == mark);
        }

        private static int Int(Element e, BuiltInParameter p) { return e.get_Parameter(p).AsInteger(); }

        [Fact]
        public void ImportCreatesFramesCurvedMembersAndGridsInTheDocument()
        {
            var shown = new List<string>();
            Import("shelter.sdnf", shown);

            Assert.Contains("Steel Works Ltd", shown);
            Assert.Contains("meters", shown);
            Assert.Contains("Packet 60 (curved members)", shown);

            // The four marks come in file order B1, C1, V1, R1, which every array below relies on.
            FamilyInstance beam = Member("B1"), column = Member("C1"), brace = Member("V1"), curved = Member("R1");
            Assert.Equal(new[] { StructuralType.Beam, StructuralType.Column, StructuralType.Brace, StructuralType.Beam },
                new[] { beam, column, brace, curved }.Select(i => i.StructuralType).ToArray());
            // Section sizes from the file become the family symbol names.
            Assert.Equal(new[] { "IPE 200", "HEA 200", "L 100x100x10", "IPE 300" }, new[] { beam, column, brace, curved }.Select(i => i.Symbol.Name));
            Assert.Equal(BuiltInCategory.OST_StructuralColumns, column.Symbol.Category);
            // The material parameter holds an element id, resolved through the document to the
            // material named after the grade.
            Assert.Equal("S355", Doc.get_Element(beam.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).AsElementId()).Name);
            Assert.IsType<MaterialSteel>(Doc.get_Element(column.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).AsElementId()));

            // B1 ends at x 6 m and z 3 m, converted to feet: about (19.685, 0, 9.843).
            Assert.True(beam.Location.Curve.GetEndPoint(1).IsAlmostEqualTo(new XYZ(6 / Feet, 0, 3 / Feet)));
            // R1 comes from the curved-members packet and is placed on an Arc, not a line.
            Assert.IsType<Arc>(curved.Location.Curve);

            // B1 lies 0.1 m above its line: the offset plus half the IPE 200's height, in feet, at both ends.
            Assert.Equal(0.2 / Feet, beam.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_END).AsDouble(), 9);
            // Both ends carry the same offset, 0.2 / 0.3048 ≈ 0.656 ft, checked to nine decimal
            // places.
            Assert.Equal(0.2 / Feet, beam.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_START).AsDouble(), 9);
            Assert.Equal(1, Int(beam, BuiltInParameter.STRUCTURAL_START_RELEASE_TYPE));   // pinned
            Assert.Equal(0, Int(column, BuiltInParameter.STRUCTURAL_BOTTOM_RELEASE_TYPE)); // fixed
            Assert.Equal(3, Int(brace, BuiltInParameter.STRUCTURAL_START_RELEASE_TYPE));   // user defined
            // With the user-defined release type each axis flag is set on its own: released about
            // z, fixed about x, as the file's rotational releases for V1 read.
            Assert.Equal(1, Int(brace, BuiltInParameter.STRUCTURAL_START_RELEASE_MZ));
            Assert.Equal(0, Int(brace, BuiltInParameter.STRUCTURAL_START_RELEASE_MX));
            // File rotations in degrees become radians: 90° gives π/2 and 15° gives about 0.2618.
            Assert.Equal(Math.PI / 2, column.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE).AsDouble(), 9);
            Assert.Equal(15 * Math.PI / 180, brace.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE).AsDouble(), 9);

            // Grids take their names from the file labels, in file order.
            Assert.Equal(new[] { "A", "1" }, Doc.Elements.OfType<Grid>().Select(g => g.Name));
        }

        [Fact]
        public void MemberWithSectionInNoCatalogueIsNotCreatedAndTheOthersAre()
        {
            // The file's P1 has a section size that no catalogue holds, so only B1 is created and
            // no symbol of that size enters the document.
            Import("members-v2.sdnf");

            Assert.Equal("B1", Doc.Elements.OfType<FamilyInstance>().Single().get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString());
            Assert.DoesNotContain(Doc.Elements, e => e.Name == "HSS 8X8");
        }

        [Fact]
        public void MembersWhoseGradesTheHostRejectsAndNobodyMapsAreMadeWithoutMaterial()
        {
            Import("long-grades.sdnf");

            Assert.Equal(new[] { "B1", "B2" }, Doc.Elements.OfType<FamilyInstance>().Select(i => i.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString()));
            // Exactly one element named "unknown name" exists afterwards, whichever members needed
            // it.
            Assert.Single(Doc.Elements, e => e.Name == "unknown name");
        }

        [Fact]
        public void RunningAgainWithSelectionAndConfirmingReplacesThePreviousImport()
        {
            Import("shelter.sdnf");
            var first = Doc.Elements.Where(e => e is FamilyInstance || e is Grid).Select(e => e.Id).ToList();

            // With any imported element selected, the run warns through a message box, which the
            // queued timer answers with OK.
            ui.Selection.Elements.Insert(Doc.get_Element(first[0]));
            ConfirmNextMessageBox();
            Import("shelter.sdnf");

            var second = Doc.Elements.Where(e => e is FamilyInstance || e is Grid).Select(e => e.Id).ToList();
            // 6 is the four members plus the two grids, the same as one import. Disjoint ids show
            // the first ones were deleted and recreated, neither kept nor doubled.
            Assert.Equal(6, second.Count);
            Assert.Empty(first.Intersect(second));
        }

        [Fact]
        public void CancellingTheWarningKeepsTheDocumentAndTheStoredRecord()
        {
            SdnfExtension extension = Import("shelter.sdnf");
            var first = Doc.Elements.Select(e => e.Id).ToList();
            // The element ids the first run stored on ProjectInformation, compared again after the
            // cancelled run.
            var stored = ((SdnfDataSerializable)extension.LoadFromHost(Doc.ProjectInformation)).SteelFrameMembers.Select(m => m.ElementId).ToList();

            ui.Selection.Elements.Insert(Doc.get_Element(first.Last()));
            // Cancel stops the run, so Run returns false and Import is told to expect that.
            ConfirmNextMessageBox(DialogResult.Cancel);
            Import("members-v2.sdnf", run: false);

            // Whole ordered id lists are compared, so no element was added or removed.
            Assert.Equal(first, Doc.Elements.Select(e => e.Id));
            Assert.Equal(stored, ((SdnfDataSerializable)extension.LoadFromHost(Doc.ProjectInformation)).SteelFrameMembers.Select(m => m.ElementId));
        }

        [Fact]
        public void ImportingAgainWithoutSelectionLeavesOneGridPerLabel()
        {
            Import("shelter.sdnf");
            // Without a selection the second import does not replace the first. Grids whose labels
            // already exist are not added again.
            Import("shelter.sdnf");

            Assert.Equal(new[] { "A", "1" }, Doc.Elements.OfType<Grid>().Select(g => g.Name));
        }

        [Fact]
        public void DataSavedOnTheHostLoadsBackWithMembersAndElementIds()
        {
            SdnfExtension extension = Import("shelter.sdnf");

            // LoadFromHost reads back the record the import saved on ProjectInformation.
            var loaded = (SdnfDataSerializable)extension.LoadFromHost(Doc.ProjectInformation);

            Assert.Equal(new[] { "B1", "C1", "V1", "R1" }, loaded.SteelFrameMembers.Select(m => m.Mark));
            // Index 1 is C1 in file order, stored as the element's integer id.
            Assert.Equal(Member("C1").Id.IntegerValue, loaded.SteelFrameMembers[1].ElementId);
            // The grid ids are boxed to object so both sequences compare with the same element
            // type.
            Assert.Equal(Doc.Elements.OfType<Grid>().Select(g => (object)g.Id.IntegerValue), loaded.SteelGridMembers.Select(g => g.ElementId));

            // Loadings do not come from the file. One is added to the live data and saved through
            // a fresh serializable built from the current state.
            extension.SdnfData.SteelLoadingMembers.Add(new SteelLoadingMember(extension) { LoadingId = 7, LoadingType = 2, Description = "Snow" });
            extension.SaveToHost(Doc.ProjectInformation, extension.SdnfExtensionRevit.CreateNewDataSerializable());
            SteelLoadingMember loading = ((SdnfDataSerializable)extension.LoadFromHost(Doc.ProjectInformation)).SteelLoadingMembers.Single();
            // Packing into object arrays checks the two ints and the string in one assertion.
            Assert.Equal(new object[] { 7, 2, "Snow" }, new object[] { loading.LoadingId, loading.LoadingType, loading.Description });
        }
    }
}
