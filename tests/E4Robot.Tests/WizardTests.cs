/*
 * Tests run the formula commands, whose dialogs are modal, so a Windows Forms timer set up in the
 * constructor plays the user. Every 50 ms it looks for a visible open form whose type name matches
 * the next queued step, and runs that step on it. A test queues its steps with When, or through
 * Pick and Modify, before sending the command that opens the dialogs. Modify enters a formula in
 * the active cell, queues the wizard step, sends MODIFY_ROBOT_FORMULA and returns what the cell
 * then holds. Printed captures what the host writes to the console while it answers message boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AddinHost;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace E4Robot.Tests
{
    /// <summary>INSERT_ROBOT_FORMULA and MODIFY_ROBOT_FORMULA as a user runs them: the picker, then the wizard.</summary>
    public class WizardTests
    {
        /// <summary>
        /// These are kept alive for the same reason as the started managers in AddinCommandTests.
        /// </summary>
        private static readonly List<AddinManager> Started = new List<AddinManager>();
        private readonly AddinManager manager = new AddinManager("results.txt");
        private readonly Queue<Tuple<string, Action<Form>>> userSteps = new Queue<Tuple<string, Action<Form>>>();

        public WizardTests()
        {
            Started.Add(manager);
            // Every test sends commands, so the add-in is started here.
            manager.Start(1);
            // A Windows Forms timer ticks through the message loop, which a modal dialog's
            // ShowDialog keeps running. The steps therefore run while the command is still waiting
            // on the dialog.
            var timer = new Timer { Interval = 50 };
            DateTime giveUp = DateTime.Now.AddSeconds(20);
            timer.Tick += (s, e) =>
            {
                // A window that no step expects is closed after a while, so a failing test ends.
                if (DateTime.Now > giveUp)
                    foreach (Form open in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                        open.Close();
                // The timer stops for good once the queue is empty. Steps queued after that are
                // never run.
                if (userSteps.Count == 0) { timer.Dispose(); return; }
                // Only the front step is tried, so steps run strictly in order. The form's type
                // name must match exactly, e.g. "DSelect".
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == userSteps.Peek().Item1);
                if (form != null)
                    userSteps.Dequeue().Item2(form);
            };
            timer.Start();
        }

        private void When(string formType, Action<Form> step) { userSteps.Enqueue(Tuple.Create(formType, step)); }

        /// <summary>
        /// The search covers nested controls. Single throws unless exactly one control has the
        /// name.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true).Single(); }

        private static void Ok(Form wizard) { Find<Button>(wizard, "buttonOK").PerformClick(); }

        /// <summary>
        /// The active cell is read again on each use. In the spreadsheet stub it is a new Range at
        /// the sheet's active position, so it follows any cell the add-in selects.
        /// </summary>
        private Range Active { get { return manager.Excel.ActiveCell; } }

        /// <summary>What the host prints while the step runs: each message box it answers, whichever of its timers answers it.</summary>
        private static string Printed(Action step)
        {
            var printed = new System.IO.StringWriter();
            System.IO.TextWriter console = Console.Out;
            Console.SetOut(printed);
            AddinManager.AcknowledgeMessageBoxes();
            // Console.Out is restored even when the step throws, so later tests print to the real
            // console.
            try { step(); }
            finally { Console.SetOut(console); }
            return printed.ToString();
        }

        private string Modify(string formula, Action<Form> inWizard)
        {
            // In the spreadsheet stub, text starting with "=" is entered as a formula.
            Active.Formula = formula;
            // The wizard step is keyed on the form type that matches the function in the formula.
            When(formula.Contains("ROS_GET_BAR_STRESS") ? "ROS_GET_BAR_STRESS" : "ROS_GET_BAR_EFFORT", inWizard);
            manager.Send("COMMAND", "MODIFY_ROBOT_FORMULA");
            return (string)Active.Formula;
        }

        private void Pick(string code)
        {
            // Only the second level of the picker's tree is searched for the code in a node's Tag.
            // Single throws if the code is missing or appears twice.
            When("DSelect", picker =>
            {
                TreeView tree = picker.Controls.OfType<TreeView>().Single();
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => (string)n.Tag == code);
                ((Button)picker.AcceptButton).PerformClick();
            });
        }

        [Fact]
        public void InsertPicksAFormulaAndTheWizardWritesItIntoTheActiveCell()
        {
            Pick("GET_BAR_EFFORT");
            When("ROS_GET_BAR_EFFORT", Ok);

            Assert.NotNull(manager.Send("COMMAND", "INSERT_ROBOT_FORMULA"));

            Assert.Equal("$B$4", Active.Address);
            // Only OK was pressed, so the wizard's default values are written.
            Assert.Equal("=ROS_GET_BAR_EFFORT(\"EFFORT_VALUE\",\"1\",0,\"X_SEC_ABS\",\"1\",\"MAX\",\"FX\",\"1\",\"21\")", Active.Formula);
        }

        [Fact]
        public void CancelledPickerOpensNoWizard()
        {
            When("DSelect", picker => ((Button)picker.CancelButton).PerformClick());

            manager.Send("COMMAND", "INSERT_ROBOT_FORMULA");

            // An untouched cell reads back "" in the spreadsheet stub.
            Assert.Equal("", Active.Formula);
        }

        [Fact]
        public void ModifyOpensTheWizardFilledFromTheCellAndWritesTheChangeBack()
        {
            string shownBars = null;
            string result = Modify("=ROS_GET_BAR_EFFORT(\"EFFORT_VALUE\",\"4\",0.5,\"X_SEC_REL\",\"2\",\"MAX\",\"FX\",\"3\",\"21\")", wizard =>
            {
                TextBox bars = Find<TextBox>(wizard, "maskedTextBoxBarsNumbers");
                shownBars = bars.Text;
                bars.Text += ";14";
                Find<ComboBox>(wizard, "comboBoxForce").Text = "MZ";
                Ok(wizard);
            });

            Assert.Equal("\"4\"", shownBars);
            // The bar list "4;14" typed in the box is written as "4,14", and the other values keep
            // their places.
            Assert.Equal("=ROS_GET_BAR_EFFORT(\"EFFORT_VALUE\",\"4,14\",0.5,\"X_SEC_REL\",\"2\",\"MAX\",\"MZ\",\"3\",\"21\")", result);
        }

        [Fact]
        public void UnchangedFormulaIsWrittenBackAsItWas()
        {
            string formula = "=1+ROS_GET_BAR_EFFORT(\"BAR_NUMBER\",\"SELECTION_ALL\",0,\"X_SEC_ABS\",\"1,3\",\"MIN\",\"FY\",\"SELECTION_ALL\",\"11\")";

            // The "1+" before the call and the SELECTION_ALL values survive unchanged.
            Assert.Equal(formula, Modify(formula, Ok));
        }

        [Fact]
        public void StressChoicesAreWrittenAsTheirCodes()
        {
            string result = Modify("=ROS_GET_BAR_STRESS(\"EFFORT_VALUE\",\"1\",0,\"X_SEC_ABS\",\"1\",\"MAX\",\"SMAX\",\"1\",\"21\")", wizard =>
            {
                Find<ComboBox>(wizard, "comboBoxInfoType").Text = "Case number";
                Find<ComboBox>(wizard, "comboBoxValueType").Text = "Minimum";
                Find<ComboBox>(wizard, "comboBoxForce").Text = "Shear Z";
                Ok(wizard);
            });

            // Display names are written as codes: "Case number" as CASE_NUMBER, "Minimum" as MIN,
            // "Shear Z" as SHEARZ.
            Assert.Equal("=ROS_GET_BAR_STRESS(\"CASE_NUMBER\",\"1\",0,\"X_SEC_ABS\",\"1\",\"MIN\",\"SHEARZ\",\"1\",\"21\")", result);
        }

        [Fact]
        public void StoredFormulaWithTheWrongNumberOfValuesOpensOnTheDefaults()
        {
            // Two values instead of nine open the wizard on the same defaults as an insert.
            string result = Modify("=ROS_GET_BAR_EFFORT(\"BAR_NUMBER\",\"7\")", Ok);

            Assert.Equal("=ROS_GET_BAR_EFFORT(\"EFFORT_VALUE\",\"1\",0,\"X_SEC_ABS\",\"1\",\"MAX\",\"FX\",\"1\",\"21\")", result);
        }

        [Fact]
        public void FormulaWithoutWizardOpensNothingAndStaysAsItIs()
        {
            Active.Formula = "=ROS_GET_NODE_DISPLACEMENT(\"1\")";

            // No step is queued because no wizard is expected. The command still replies and the
            // cell keeps its formula.
            Assert.NotNull(manager.Send("COMMAND", "MODIFY_ROBOT_FORMULA"));
            Assert.Equal("=ROS_GET_NODE_DISPLACEMENT(\"1\")", Active.Formula);
        }

        [Fact]
        public void FormulaTheSpreadsheetRefusesIsShownAndTheCallersCultureComesBack()
        {
            // A non-English culture shows whether the add-in gives the caller's culture back after
            // the failure.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            string formula = "=ROS_GET_BAR_EFFORT(\"EFFORT_VALUE\",\"1\",0,\"X_SEC_ABS\",\"1\",\"MAX\",\"FX\",\"1\",\"21\")", result = null;

            // Bar numbers 1 to 2000 take 6,893 digits plus 1,999 commas, 8,892 characters. That
            // already passes the stub's 8,192-character limit, so entering the formula throws "The
            // formula is too long." and the host prints it.
            string printed = Printed(() => result = Modify(formula, wizard => { Find<TextBox>(wizard, "maskedTextBoxBarsNumbers").Text = string.Join(",", Enumerable.Range(1, 2000)); Ok(wizard); }));

            Assert.Contains("The formula is too long.", printed);
            Assert.Equal("fr-FR", System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            // The stub checks the length before touching the cell, so the old formula stays.
            Assert.Equal(formula, result);
        }

        [Fact]
        public void ModifyOnACellWithoutARosFormulaSaysSoAndLeavesIt()
        {
            // Without a leading "=" the stub stores "12" as a value, and Formula reads it back as
            // text.
            Active.Formula = "12";

            string printed = Printed(() => manager.Send("COMMAND", "MODIFY_ROBOT_FORMULA"));

            Assert.Contains("JALVANO for Robot: No ROS_ formula was found in the active cell.", printed);
            Assert.Equal("12", Active.Formula);
        }

        [Fact]
        public void RangePickFillsItsBoxWithTheCellAddress()
        {
            string result = Modify("=ROS_GET_BAR_EFFORT(\"EFFORT_VALUE\",\"1\",0,\"X_SEC_ABS\",\"1\",\"MAX\",\"FX\",\"1\",\"21\")", wizard =>
            {
                Find<Button>(wizard, "button4").PerformClick();
                Ok(wizard);
            });

            // Pressing button4 puts the active cell's address in as an unquoted reference,
            // replacing the quoted bar list "1".
            Assert.Equal("=ROS_GET_BAR_EFFORT(\"EFFORT_VALUE\",$B$4,0,\"X_SEC_ABS\",\"1\",\"MAX\",\"FX\",\"1\",\"21\")", result);
        }
    }
}
