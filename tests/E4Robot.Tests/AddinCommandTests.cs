/*
 * Tests drive the add-in much as its manager does: an AddinManager is started, then each Send
 * passes a keyword with arguments and returns a reply stream, or null. The tests check the reply
 * items, the help requests kept in HHInterop.Requests, the entries in Host.Shown, the values the
 * add-in's library keeps, and the calculation counters of the spreadsheet stub. Only the
 * protection test starts the add-in by hand. The others call Start(1) before sending anything.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using AddinHost;
using ECoreLib;
using HelpInterop;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace E4Robot.Tests
{
    /// <summary>The add-in as the add-in manager drives it: created, initialized, started, then sent commands.</summary>
    public class AddinCommandTests
    {
        /// <summary>
        /// These two functions are exported by the add-in's library. They read back values it
        /// keeps, so the tests can compare them after LANGUAGE and PROTSET.
        /// </summary>
        [DllImport("E4Robot.xll")] private static extern int KeptInfo(int which);
        [DllImport("E4Robot.xll")] private static extern long KeptLanguage();

        // The add-in's finalizer clears the host references that all its instances share, so the
        // instances of earlier tests are kept alive, as a host keeps its one add-in.
        private static readonly System.Collections.Generic.List<AddinManager> Started = new System.Collections.Generic.List<AddinManager>();
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test gets its own
        /// manager.
        /// </summary>
        private readonly AddinManager manager = new AddinManager("results.txt");

        public AddinCommandTests()
        {
            Started.Add(manager);
            // HHInterop.Requests is static and survives between tests. Clearing it lets
            // Assert.Equal over the whole list see only this test's help requests.
            HHInterop.Requests.Clear();
        }

        /// <summary>
        /// The items go into an array so Assert.Equal compares them one by one. A null reply would
        /// throw here, so tests that expect no reply check Send's result with Assert.Null instead.
        /// </summary>
        private static object[] Items(ECStreamClass reply) { return reply.Items.ToArray(); }

        /// <summary>
        /// In the spreadsheet stub, ActiveSheet falls back to the first sheet of the active
        /// workbook when no sheet was selected.
        /// </summary>
        private Worksheet Sheet { get { return (Worksheet)manager.Excel.ActiveSheet; } }

        [Fact]
        public void IdentityAndTextCommandsAnswer()
        {
            manager.Start(1);

            Assert.Equal(new object[] { "E4Robot" }, Items(manager.Send("ID")));
            Assert.Equal(new object[] { "E4Robot" }, Items(manager.Send("NAME")));
            Assert.Equal(new object[] { "E4Robot.dll" }, Items(manager.Send("DLL")));
            Assert.Equal(new object[] { "E4Robot.xll" }, Items(manager.Send("XLL")));
            Assert.Equal(new object[] { 1 }, Items(manager.Send("MULTILANGUAGES")));
            Assert.Equal(new object[] { "Insert Robot formula..." }, Items(manager.Send("TEXT", "INSERT_ROBOT_FORMULA")));
            Assert.Equal(new object[] { "E4Robot" }, Items(manager.Send("TEXT", "ADDIN_CAPTION")));
            // An unknown TEXT key still gives a reply, holding an empty string, while an unknown
            // keyword gives none.
            Assert.Equal(new object[] { "" }, Items(manager.Send("TEXT", "SOMETHING_ELSE")));
            Assert.Equal(new object[] { 1 }, Items(manager.Send("CONTEXT", "CALCULATE_WORKSHEET")));
            Assert.Equal(new object[] { 0 }, Items(manager.Send("CONTEXT", "SOMETHING_ELSE")));
            // The help index name is served, but the lower-case command name is not.
            Assert.True((bool)manager.Call("Serve", "E4ROBOT_HELP_IDX"));
            Assert.False((bool)manager.Call("Serve", "insert_robot_formula"));
        }

        [Fact]
        public void UnknownKeywordGivesNoReply()
        {
            manager.Start(1);

            Assert.Null(manager.Send("NO_SUCH_KEYWORD"));
            Assert.Null(manager.Call("Command", "not a stream"));
        }

        [Fact]
        public void PathsSetTheHelpAndResourceFolders()
        {
            manager.Start(1);

            // This nine-argument PATHS sets the help folder to "rochelp", as the asserted requests
            // show. PATH_RES then moves the resources to "res2", which the about box's image path
            // reflects.
            manager.Send("PATHS", "bin", "lib", "cfg", "res1", "help", "data", "prot", "rochelp", "jprot");
            manager.Send("COMMAND", "E4ROBOT_HELP_IDX");
            manager.Send("PATH_RES", "res2");
            manager.Send("COMMAND", "E4ROBOT_HELP_ABOUT");
            // Without the optional paths the help folder is the one given before.
            manager.Send("PATHS", "bin", "lib", "cfg", "res1", "help", "data");
            manager.Send("COMMAND", "E4ROBOT_HELP_IDX");

            Assert.Equal(new[] { "index of rochelp\\es4r_001.chm", "index of rochelp\\es4r_001.chm" }, HHInterop.Requests);
            Assert.Contains(manager.Host.Shown, s => s.Contains("image res2\\about.bmp"));
        }

        [Fact]
        public void LanguageKeepsFrenchAndPolishAndMakesOthersEnglish()
        {
            manager.Start(1);

            // LANGUAGE 33 is kept and the UI culture becomes fr-FR. 48 is kept too, so help opens
            // es4r_048.chm. For 44 the kept value turns into 1 with en-US, and 7 likewise leads to
            // es4r_001.chm.
            manager.Send("LANGUAGE", 33);
            Assert.Equal(33, KeptLanguage());
            Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
            manager.Send("LANGUAGE", 48);
            manager.Send("COMMAND", "E4ROBOT_HELP_MAIN");
            Assert.EndsWith("es4r_048.chm", HHInterop.Requests.Last());
            manager.Send("LANGUAGE", 44);
            Assert.Equal(1, KeptLanguage());
            Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);
            manager.Send("LANGUAGE", 7);
            manager.Send("COMMAND", "E4ROBOT_HELP_IDX");
            Assert.EndsWith("es4r_001.chm", HHInterop.Requests.Last());
        }

        [Fact]
        public void RefusingProtectionSystemLeavesTheDemo()
        {
            // Start is not used here. Initialize, Interface and a six-folder PATHS are sent by
            // hand, so the protection replies are seen from the first exchange.
            manager.Call("Initialize", manager.Excel);
            manager.Call("Interface", "JALVANO", manager.Host);
            manager.Send("PATHS", "bin", "lib", "cfg", "res", "help", "data");

            Assert.Equal(new object[] { 0, 4108, -3501 }, Items(manager.Send("PROTID")));
            manager.Send("VERIFY", 1.0, 2.0, 3.0, 4.0, 1.0, 2.0, 3.0, 4.0);
            // After this PROTSET, the kept value 0 of the library reads 999.
            Assert.Equal(new object[] { 1, 0, 0 }, Items(manager.Send("PROTSET", 0, 0, 1, 0)));
            Assert.Equal(999, KeptInfo(0));
            Assert.Equal(new object[] { 1, 30, 0 }, Items(manager.Send("PROTSET", 1, 0, 1, 30)));

            manager.Send("MODULE_LOAD");
            manager.Send("COMMAND", "E4ROBOT_HELP_ABOUT");
            // Host.Shown must hold exactly these two entries, in this order: the notice from
            // MODULE_LOAD, then the about box.
            Assert.Equal(new[] { "info \"E4Robot  - Demo version\"", "about \"E4Robot 2009.0\" image res\\about.bmp \"Demo version\"" }, manager.Host.Shown);
        }

        [Fact]
        public void ModuleLoadShowsTheDemoNoticeOnlyOnAnUnprotectedBookOfTheHost()
        {
            manager.Start(1);
            // Starting shows one message. Both MODULE_LOAD calls below, first with no book of the
            // host and then with a protected one, must add nothing.
            Assert.Single(manager.Host.Shown);

            manager.Host.OwnBooks.Clear();
            manager.Send("MODULE_LOAD");
            Sheet.ProtectContents = true;
            manager.Host.OwnBooks.Add(manager.Excel.ActiveWorkbook);
            manager.Send("MODULE_LOAD");
            Assert.Single(manager.Host.Shown);

            Sheet.ProtectContents = false;
            // With an unprotected book of the host, MODULE_LOAD replies with an empty stream and
            // shows the notice.
            Assert.Equal(new object[0], Items(manager.Send("MODULE_LOAD")));
            Assert.Equal(2, manager.Host.Shown.Count);
        }

        [Fact]
        public void CalculateRewritesEveryRosFormulaAndTogglesCalculation()
        {
            // Message boxes the command shows are answered, so Send returns.
            AddinManager.AcknowledgeMessageBoxes();
            manager.Start(1);

            Assert.NotNull(manager.Send("COMMAND", "CALCULATE_WORKSHEET"));

            // Entered once; the ROS_ formulas rewritten once; all recalculated when calculation is back on.
            Assert.Equal(new[] { 3, 3, 2 }, new[] { "B1", "B2", "B3" }.Select(a => Sheet.Range(a).Calculations));
            Assert.True(Sheet.EnableCalculation);
            // The cursor must be back to the default once the command ends.
            Assert.Equal(XlMousePointer.xlDefault, manager.Excel.Cursor);
        }

        [Fact]
        public void HelpCommandsReachTheAboutBoxAndTheHelpViewer()
        {
            manager.Start(1);
            // Without PATHS, help files are looked up in the "help" folder under
            // AddinManager.Folder.
            string help = Path.Combine(AddinManager.Folder, "help");

            manager.Send("COMMAND", "E4ROBOT_HELP_ABOUT");
            manager.Send("COMMAND", "E4ROBOT_HELP_MAIN");
            manager.Send("COMMAND", "E4ROBOT_HELP_IDX");

            Assert.StartsWith("about \"E4Robot 2009.0\"", manager.Host.Shown.Last());
            // Only the MAIN and IDX commands reach the help viewer. ABOUT adds an entry to
            // Host.Shown instead.
            Assert.Equal(new[] { "topic 131073 of " + help + "\\es4r_001.chm", "index of " + help + "\\es4r_001.chm" }, HHInterop.Requests);
        }
    }
}
