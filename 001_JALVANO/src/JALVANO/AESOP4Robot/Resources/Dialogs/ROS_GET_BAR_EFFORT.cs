/*
 * Turns the dialog's controls into a parameter list, has WizardsUtils build a command from it and
 * embed it in strCmd, then calls CleanBarsDlg and WriteProcedure. On Load, a stored command in
 * strCmd is parsed back into the controls; if there is none, or any of its nine fields is
 * rejected, a fixed set of defaults is applied instead. Four "Modif" flags record whether the
 * bars, cases, subcases and points fields have been touched, and setControlsState reads them to
 * decide whether switching the info type may overwrite those fields with per-mode defaults.
 * Typing, range-button clicks and graphical-selection toggles set the flags, and Load sets all
 * four from the parse outcome.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;

using JALVANO.AESOP4Robot.Resources.Strings;

namespace JALVANO.AESOP4Robot.Resources.Dialogs
{
    ///////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Dlg in charge of computing the bar effort
    /// </summary>
    ///////////////////////////////////////////////////////////////////////////
    [System.Runtime.InteropServices.ComVisible(false)]
    internal partial class ROS_GET_BAR_EFFORT : Wizard
    {

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor. 
        /// Mandatory !
        /// </summary>
        public ROS_GET_BAR_EFFORT()
        {
            // InitializeComponent must run first because every control used below is created
            // there.
            InitializeComponent();
            // These starting values are provisional: Load either replaces them with parsed values
            // or resets them in its default block.
            maskedTextBoxDistanceX.Text = "0";
            maskedTextBoxBarsNumbers.Text = Texts.strAll;
            maskedTextBoxCasesNumbers.Text = Texts.strAll;
            comboBoxInfoType.Focus();
        }
        #endregion


        #region EVENTS

        /// <summary>
        /// Range selection completion is ignored by this dialog.
        /// </summary>
        public override void SelectRangeComplette(string Id, string Address)
        {
            /* Do nothing */
        }

        /// <summary>
        /// comboBox1_SelectedIndexChanged
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// groupBox1_Enter
        /// </summary>
        private void groupBox1_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// buttonOK_Click
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Empty strings are the fallback for the combo mappings below: if a combo's text
            // matches none of the known labels, its parameter stays empty and is later written as
            // just a pair of quote characters.
            string sSelBarsNum = "";
            // The distance is taken straight from the text box and, unlike the other values, is
            // never quoted.
            string sX = maskedTextBoxDistanceX.Text;
            string sUnit = "";
            string sForceType = "";
            string sValueType = "";
            string sInfoType = "";
            string sSelCasesNum = "";
            string sSelSubcasesNum = "";
            string sNbPoints = "";

            // Every comma becomes a dot, so "1,5" turns into "1.5"; a value such as "1,2,5" would
            // become "1.2.5".
            if (sX.Contains(","))
            {
                sX = sX.Replace(",", ".");
            }

            // Checked selects the relative section keyword and unchecked the absolute one; Load
            // maps the same two keywords back onto this checkbox.
            if (checkBoxRangeConstraint.Checked)
            {
                sUnit = "X_SEC_REL";
            }
            else
            {
                sUnit = "X_SEC_ABS";
            }

            // Force type
            if (comboBoxForce.Text == Texts.strBarEffortForceTypeFx)
                sForceType = "FX";
            else if (comboBoxForce.Text == Texts.strBarEffortForceTypeFy)
                sForceType = "FY";
            else if (comboBoxForce.Text == Texts.strBarEffortForceTypeFz)
                sForceType = "FZ";
            else if (comboBoxForce.Text == Texts.strBarEffortForceTypeMx)
                sForceType = "MX";
            else if (comboBoxForce.Text == Texts.strBarEffortForceTypeMy)
                sForceType = "MY";
            else if (comboBoxForce.Text == Texts.strBarEffortForceTypeMz)
                sForceType = "MZ";

            // extremum value
            if (comboBoxValueType.Text == Texts.strBarEffortValueTypeMin)
                sValueType = "MIN";
            else if (comboBoxValueType.Text == Texts.strBarEffortValueTypeMax)
                sValueType = "MAX";

            // Info type
            if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeBarNumber)
                sInfoType = "BAR_NUMBER";
            else if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeCaseComponentNumber)
                sInfoType = "CASE_COMPONENT_NUMBER";
            else if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeCaseNumber)
                sInfoType = "CASE_NUMBER";
            else if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeSectionForceValue)
                sInfoType = "EFFORT_VALUE";
            else if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeSectionPosition)
                sInfoType = "SECTION_POSITION";
            else if (comboBoxInfoType.Text == Texts.strBarEffortValueTypeSingleBarSection)
                sInfoType = "EXTREMUM";

            // Bars selection
            if (checkBoxBarsGraphicalSelection.Checked)
            {
                // A checked graphical-selection box overrides whatever is typed in the bars field.
                sSelBarsNum = "SELECTION_GRAPHICAL";
            }
            else
            {
                // An emptied bars field falls back to Texts.strAll rather than producing an empty
                // selection.
                if (maskedTextBoxBarsNumbers.Text.Length == 0)
                {
                    sSelBarsNum = Texts.strAll;
                }
                else
                {
                    sSelBarsNum = maskedTextBoxBarsNumbers.Text;
                }
            }

            // Rediger Selection
            if (checkBoxCasesGraphicalSelection.Checked)
            {
                // Cases follow the same rule as bars: graphical selection wins, otherwise the
                // text, with an empty field falling back to Texts.strAll.
                sSelCasesNum = "SELECTION_GRAPHICAL";
            }
            else
            {
                if (maskedTextBoxCasesNumbers.Text.Length == 0)
                {
                    sSelCasesNum = Texts.strAll;
                }
                else
                {
                    sSelCasesNum = maskedTextBoxCasesNumbers.Text;
                }
            }

            // Rediger Selection
            if (checkBoxSubcaseGraphicalSelection.Checked)
                sSelSubcasesNum = "SELECTION_GRAPHICAL";
            else
                sSelSubcasesNum = maskedTextBoxSubCases.Text;

            // Remplace ";" par ","
            sSelBarsNum = sSelBarsNum.Replace(";", ",");
            // Remplace " " par ","
            sSelBarsNum = sSelBarsNum.Replace(" ", ",");
            // Rajoute des quot
            QuotMe(ref sSelBarsNum);

            // Remplace ";" par ","
            sSelCasesNum = sSelCasesNum.Replace(";", ",");
            // Remplace " " par ","
            sSelCasesNum = sSelCasesNum.Replace(" ", ",");
            // Rajoute des quot
            QuotMe(ref sSelCasesNum);

            // Remplace ";" par ","
            sSelSubcasesNum = sSelSubcasesNum.Replace(";", ",");
            // Remplace " " par ","
            sSelSubcasesNum = sSelSubcasesNum.Replace(" ", ",");
            // Rajoute des quot
            QuotMe(ref sSelSubcasesNum);

            // Nb de points
            sNbPoints = maskedTextBoxPoints.Text;
            // The points value gets no separator replacement, only QuotMe, unlike the three
            // selections above.
            QuotMe(ref sNbPoints);

            // Rajoute des quot aux valeurs des combobox
            sValueType = "\"" + sValueType + "\"";
            // The combo keywords are wrapped in literal double quotes, so MAX is sent as "MAX"
            // with its quotes, which is the exact form Load compares against.
            sForceType = "\"" + sForceType + "\"";
            sInfoType = "\"" + sInfoType + "\"";
            sUnit = "\"" + sUnit + "\"";

            // Construction de la procedure
            ArrayList _arrayListParams = new ArrayList();
            // The dialog name goes first, followed by the nine values in the order Load reads them
            // back as indexes 0 to 8: info type, bars, X, unit, cases, value type, force,
            // subcases, points.
            _arrayListParams.Add(this.Name);
            _arrayListParams.Add(sInfoType);
            _arrayListParams.Add(sSelBarsNum);
            // X is the only entry added here without quotes.
            _arrayListParams.Add(sX);
            _arrayListParams.Add(sUnit);
            _arrayListParams.Add(sSelCasesNum);
            _arrayListParams.Add(sValueType);
            _arrayListParams.Add(sForceType);
            _arrayListParams.Add(sSelSubcasesNum);
            _arrayListParams.Add(sNbPoints);

            // Concat params.
            strProcedure = WizardsUtils.BuildCmd(_arrayListParams);

            // Add the command to the model
            strProcedure = WizardsUtils.EmbeedCmd(strCmd, strProcedure);

            // Clean the bars dialog
            CleanBarsDlg();

            // Write the command
            WriteProcedure();

            // OK is reported only after the command has been built, embedded and written and
            // CleanBarsDlg has returned.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// checkBoxBarsGraphicalSelection_CheckedChanged
        /// </summary>
        private void checkBoxBarsGraphicalSelection_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling graphical selection counts as an edit, so setControlsState will no longer
            // replace the bars text with a mode default.
            maskedTextBoxBarsNumbersModif = true;
            // The text field, its label and its range button are enabled exactly when graphical
            // selection is off.
            maskedTextBoxBarsNumbers.Enabled = !checkBoxBarsGraphicalSelection.Checked;
            label2.Enabled = !checkBoxBarsGraphicalSelection.Checked;
            button4.Enabled = !checkBoxBarsGraphicalSelection.Checked;
        }

        /// <summary>
        /// buttonCancel_Click
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel builds and writes nothing; strProcedure is left as it was.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// ROS_GET_BAR_EFFORT_Load
        /// </summary>
        private void ROS_GET_BAR_EFFORT_Load(object sender, EventArgs e)
        {
            // All four range buttons share the same tooltip text.
            toolTip1.SetToolTip(button3, Texts.strCellAddressTooltip);
            toolTip1.SetToolTip(button4, Texts.strCellAddressTooltip);
            toolTip1.SetToolTip(button5, Texts.strCellAddressTooltip);
            toolTip1.SetToolTip(button2, Texts.strCellAddressTooltip);

            // force combo
            comboBoxForce.Items.Clear();
            // The combo lists are rebuilt from Texts, replacing the designer's resource items; the
            // combos are Sorted so display order follows the text, but every lookup in this class
            // compares text, so the order never matters.
            comboBoxForce.Items.Add(Texts.strBarEffortForceTypeFx);
            comboBoxForce.Items.Add(Texts.strBarEffortForceTypeFy);
            comboBoxForce.Items.Add(Texts.strBarEffortForceTypeFz);
            comboBoxForce.Items.Add(Texts.strBarEffortForceTypeMx);
            comboBoxForce.Items.Add(Texts.strBarEffortForceTypeMy);
            comboBoxForce.Items.Add(Texts.strBarEffortForceTypeMz);

            // ValueType combo
            comboBoxValueType.Items.Clear();
            comboBoxValueType.Items.Add(Texts.strBarEffortValueTypeMin);
            comboBoxValueType.Items.Add(Texts.strBarEffortValueTypeMax);

            // InfoType combo
            comboBoxInfoType.Items.Clear();
            // Six info types are listed; the last one is given the EXTREMUM keyword by
            // buttonOK_Click.
            comboBoxInfoType.Items.Add(Texts.strBarEffortInfoTypeBarNumber);
            comboBoxInfoType.Items.Add(Texts.strBarEffortInfoTypeCaseComponentNumber);
            comboBoxInfoType.Items.Add(Texts.strBarEffortInfoTypeCaseNumber);
            comboBoxInfoType.Items.Add(Texts.strBarEffortInfoTypeSectionForceValue);
            comboBoxInfoType.Items.Add(Texts.strBarEffortInfoTypeSectionPosition);
            comboBoxInfoType.Items.Add(Texts.strBarEffortValueTypeSingleBarSection);

            //----------------------------------------------------------
            // Dialog initialization
            //----------------------------------------------------------
            ArrayList _arrayListParams = new ArrayList();
            // Decides below whether the parsed values are kept or overwritten by the default
            // block.
            bool bDefaultValues = false;
            // Stays -1 while parsing succeeds; the first rejected field stores its index (0 to 8),
            // and every later stage is skipped because each runs only while lParam is still -1.
            long lParam = -1;

            // Decode parameters
            if (strCmd.Length > 0)
            {
                // With an empty command nothing is parsed and the list stays empty.
                WizardsUtils.ParseParams(strCmd, ref _arrayListParams);
            }

            if (strCmd.Length > 0)
            {
                // Exactly nine fields are expected; any other count marks the command invalid
                // through lParam = 0 in the else branch.
                Debug.Assert(_arrayListParams.Count == 9, "Invalid numbers of parameters");
                if (_arrayListParams.Count == 9)
                {
                    if (lParam == -1)
                    {
                        // Field 0 is the info-type keyword including its quotes; an unknown
                        // keyword rejects the command at index 0.
                        if ((string)_arrayListParams[0] == "\"BAR_NUMBER\"")
                            comboBoxInfoType.Text = Texts.strBarEffortInfoTypeBarNumber;
                        else if ((string)_arrayListParams[0] == "\"CASE_COMPONENT_NUMBER\"")
                            comboBoxInfoType.Text = Texts.strBarEffortInfoTypeCaseComponentNumber;
                        else if ((string)_arrayListParams[0] == "\"CASE_NUMBER\"")
                            comboBoxInfoType.Text = Texts.strBarEffortInfoTypeCaseNumber;
                        else if ((string)_arrayListParams[0] == "\"EFFORT_VALUE\"")
                            comboBoxInfoType.Text = Texts.strBarEffortInfoTypeSectionForceValue;
                        else if ((string)_arrayListParams[0] == "\"SECTION_POSITION\"")
                            comboBoxInfoType.Text = Texts.strBarEffortInfoTypeSectionPosition;
                        else if ((string)_arrayListParams[0] == "\"EXTREMUM\"")
                            comboBoxInfoType.Text = Texts.strBarEffortValueTypeSingleBarSection;
                        else
                            lParam = 0;
                    }
                    if (lParam == -1)
                    {
                        // Field 1 is the bars selection: the all keyword, the graphical keyword,
                        // or any non-empty literal list; only an empty string is rejected.
                        if ((string)_arrayListParams[1] == "\"SELECTION_ALL\"")
                            maskedTextBoxBarsNumbers.Text = Texts.strAll;
                        else if ((string)_arrayListParams[1] == "\"SELECTION_GRAPHICAL\"")
                        {
                            // Setting Checked raises
                            // checkBoxBarsGraphicalSelection_CheckedChanged, which disables the
                            // text field and sets its flag; the flag is reassigned after parsing
                            // anyway.
                            checkBoxBarsGraphicalSelection.Checked = true;
                        }
                        else if (((string)_arrayListParams[1]).Length > 0)
                        {
                            maskedTextBoxBarsNumbers.Text = (string)_arrayListParams[1];
                        }
                        else
                            lParam = 1;
                    }
                    if (lParam == -1)
                    {
                        // Field 2, the distance, is accepted as any non-empty text, with no check
                        // that it is a number.
                        if (((string)_arrayListParams[2]).Length > 0)
                            maskedTextBoxDistanceX.Text = (string)_arrayListParams[2];
                        else
                            lParam = 2;
                    }
                    if (lParam == -1)
                    {
                        // Field 3 must be one of the two section keywords that buttonOK_Click
                        // writes.
                        if ((string)_arrayListParams[3] == "\"X_SEC_REL\"")
                            checkBoxRangeConstraint.Checked = true;
                        else if ((string)_arrayListParams[3] == "\"X_SEC_ABS\"")
                            checkBoxRangeConstraint.Checked = false;
                        else
                            lParam = 3;
                    }
                    if (lParam == -1)
                    {
                        // Field 4, the cases selection, follows the same rules as field 1.
                        if ((string)_arrayListParams[4] == "\"SELECTION_ALL\"")
                            maskedTextBoxCasesNumbers.Text = Texts.strAll;
                        else if ((string)_arrayListParams[4] == "\"SELECTION_GRAPHICAL\"")
                        {
                            checkBoxCasesGraphicalSelection.Checked = true;
                        }
                        else if (((string)_arrayListParams[4]).Length > 0)
                        {
                            maskedTextBoxCasesNumbers.Text = (string)_arrayListParams[4];
                        }
                        else
                            lParam = 4;
                    }
                    if (lParam == -1)
                    {
                        // Field 5 accepts only MIN or MAX.
                        if ((string)_arrayListParams[5] == "\"MIN\"")
                            comboBoxValueType.Text = Texts.strBarEffortValueTypeMin;
                        else if ((string)_arrayListParams[5] == "\"MAX\"")
                            comboBoxValueType.Text = Texts.strBarEffortValueTypeMax;
                        else
                            lParam = 5;
                    }
                    if (lParam == -1)
                    {
                        // Field 6 accepts one of the six force or moment keywords and nothing
                        // else.
                        if ((string)_arrayListParams[6] == "\"FX\"")
                            comboBoxForce.Text = Texts.strBarEffortForceTypeFx;
                        else if ((string)_arrayListParams[6] == "\"FY\"")
                            comboBoxForce.Text = Texts.strBarEffortForceTypeFy;
                        else if ((string)_arrayListParams[6] == "\"FZ\"")
                            comboBoxForce.Text = Texts.strBarEffortForceTypeFz;
                        else if ((string)_arrayListParams[6] == "\"MX\"")
                            comboBoxForce.Text = Texts.strBarEffortForceTypeMx;
                        else if ((string)_arrayListParams[6] == "\"MY\"")
                            comboBoxForce.Text = Texts.strBarEffortForceTypeMy;
                        else if ((string)_arrayListParams[6] == "\"MZ\"")
                            comboBoxForce.Text = Texts.strBarEffortForceTypeMz;
                        else
                            lParam = 6;
                    }
                    if (lParam == -1)
                    {
                        // Field 7, the subcases, has no rejection branch: any other value, even an
                        // empty string, is copied into the text box.
                        if ((string)_arrayListParams[7] == "\"SELECTION_ALL\"")
                            maskedTextBoxSubCases.Text = Texts.strAll;
                        else if ((string)_arrayListParams[7] == "\"SELECTION_GRAPHICAL\"")
                        {
                            checkBoxSubcaseGraphicalSelection.Checked = true;

                        }
                        else
                        {
                            maskedTextBoxSubCases.Text = (string)_arrayListParams[7];
                        }                            
                    }
                    if (lParam == -1)
                    {
                        // Field 8, the number of points, is rejected only when empty.
                        if (((string)_arrayListParams[8]).Length > 0)
                            maskedTextBoxPoints.Text = (string)_arrayListParams[8];
                        else
                            lParam = 8;
                    }
                }
                else
                    lParam = 0;
            }

            // Controle si il y a pas de problème
            if ((strCmd.Length > 0) && (lParam != -1))
            {
                // A stored but rejected command falls back to defaults; fields accepted before the
                // failing index keep their parsed value unless the default block overwrites them,
                // and the points field is not reset there.
                bDefaultValues = true;
            }
            else if ((strCmd.Length > 0) && (lParam == -1))
            {
                // All nine fields were accepted, so the parsed values are kept.
                bDefaultValues = false;
            }
            else
            {
                // No stored command at all, so the defaults are used.
                bDefaultValues = true;
            }

            // Par défaut
            if (bDefaultValues)
            {
                // Defaults: Fx force, section-force-value info type, max value type, all
                // selections, no graphical selection, absolute section and a distance of 0.
                comboBoxForce.Text = Texts.strBarEffortForceTypeFx;
                comboBoxInfoType.Text = Texts.strBarEffortInfoTypeSectionForceValue;
                comboBoxValueType.Text = Texts.strBarEffortValueTypeMax;
                comboBoxInfoType.Text = Texts.strBarEffortInfoTypeSectionForceValue;
                maskedTextBoxBarsNumbers.Text = Texts.strAll;
                maskedTextBoxCasesNumbers.Text = Texts.strAll;
                maskedTextBoxSubCases.Text = Texts.strAll;
                // Unchecking raises the CheckedChanged handlers when the state actually changes,
                // re-enabling the matching fields.
                checkBoxBarsGraphicalSelection.Checked = false;
                checkBoxCasesGraphicalSelection.Checked = false;
                checkBoxSubcaseGraphicalSelection.Checked = false;
                checkBoxRangeConstraint.Checked = false;
                maskedTextBoxDistanceX.Text = "0";
            }

            // Initialisation des flags de modif pour les champs maskedtextbox
            maskedTextBoxBarsNumbersModif = !bDefaultValues;
            // After a full parse the flags are true, so setControlsState keeps the parsed text;
            // with defaults they are false, letting it replace the selections per mode, e.g. bars
            // goes from Texts.strAll to "1", and cases, subcases and points become "1", "1" and
            // "21" in section-force-value mode.
            maskedTextBoxCasesNumbersModif = !bDefaultValues;
            maskedTextBoxSubCasesModif = !bDefaultValues;
            maskedTextBoxPointsModif = !bDefaultValues;

            // Initialisation des controles
            setControlsState();
        }

        /// <summary>
        /// comboBox2_SelectedIndexChanged
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// checkBoxCasesGraphicalSelection_CheckedChanged
        /// </summary>
        private void checkBoxCasesGraphicalSelection_CheckedChanged(object sender, EventArgs e)
        {
            // Same behaviour as the bars checkbox, for the cases field, label3 and button5.
            maskedTextBoxCasesNumbersModif = true;
            maskedTextBoxCasesNumbers.Enabled = !checkBoxCasesGraphicalSelection.Checked;
            label3.Enabled = !checkBoxCasesGraphicalSelection.Checked;
            button5.Enabled = !checkBoxCasesGraphicalSelection.Checked;
        }

        /// <summary>
        /// button3_Click
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // No flag is set for the distance because setControlsState never writes a default into
            // it.
            SelectRange(Texts.strSelectCell, maskedTextBoxDistanceX);
        }

        /// <summary>
        /// button4_Click
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            // The flag is set before SelectRange so that a later info-type change does not
            // overwrite the range being chosen.
            maskedTextBoxBarsNumbersModif = true;
            SelectRange(Texts.strSelectCell, maskedTextBoxBarsNumbers);
        }

        /// <summary>
        /// button5_Click
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            // Flag first, then SelectRange, as for the bars button.
            maskedTextBoxCasesNumbersModif = true;
            SelectRange(Texts.strSelectCell, maskedTextBoxCasesNumbers);
        }

        /// <summary>
        /// maskedTextBoxDistanceX_Click
        /// </summary>
        private void maskedTextBoxDistanceX_Click(object sender, EventArgs e)
        {
            // Records the clicked box in the inherited activeMaskedTextBox field; the matching
            // Leave handler resets it to null.
            activeMaskedTextBox = maskedTextBoxDistanceX;
        }

        /// <summary>
        /// maskedTextBoxBarsNumbers_Click
        /// </summary>
        private void maskedTextBoxBarsNumbers_Click(object sender, EventArgs e)
        {
            activeMaskedTextBox = maskedTextBoxBarsNumbers;
        }

        /// <summary>
        /// maskedTextBoxCasesNumbers_Click
        /// </summary>
        private void maskedTextBoxCasesNumbers_Click(object sender, EventArgs e)
        {
            activeMaskedTextBox = maskedTextBoxCasesNumbers;
        }

        /// <summary>
        /// comboBoxValueType_SelectedIndexChanged
        /// </summary>
        private void comboBoxValueType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The distance controls are disabled only when the value-type text equals the
            // single-bar-section label.
            bool bDisable = comboBoxValueType.Text == Texts.strBarEffortValueTypeSingleBarSection;

            maskedTextBoxDistanceX.Enabled = !bDisable;
            label5.Enabled = !bDisable;
            button3.Enabled = !bDisable;
            checkBoxRangeConstraint.Enabled = !bDisable;
        }

        /// <summary>
        /// linkLabel1_LinkClicked
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the help topic for this form, passing the window handle cast to int.
            WizardsUtils.ShowHelp((int)this.Handle, E4RHelpResource.HIDD_JALVANO_4_ROBOT_FORM_RESULT_FORCE);

        }

        /// <summary>
        /// maskedTextBoxBarsNumbers_Leave
        /// </summary>
        private void maskedTextBoxBarsNumbers_Leave(object sender, EventArgs e)
        {
            activeMaskedTextBox = null;
        }

        /// <summary>
        /// maskedTextBoxCasesNumbers_Leave
        /// </summary>
        private void maskedTextBoxCasesNumbers_Leave(object sender, EventArgs e)
        {
            activeMaskedTextBox = null;
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Switches between two layouts from the info-type text and fills untouched fields with
        /// that mode's defaults; text that matches neither group changes nothing.
        /// </summary>
        private void setControlsState()
        {
            // The five count, position and single-bar-section info types share one layout: value
            // type and points shown, distance controls hidden.
            if (
                    (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeBarNumber)              ||
                    (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeCaseNumber)             ||
                    (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeCaseComponentNumber)    ||
                    (comboBoxInfoType.Text == Texts.strBarEffortValueTypeSingleBarSection)      ||
                    (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeSectionPosition)
                )
            {
                // The subcase field, its label and button1 are hidden only when graphical
                // selection is off; when it is on they keep whatever visibility they had.
                if ( !checkBoxSubcaseGraphicalSelection.Checked)
                {
                    maskedTextBoxSubCases.Visible = false;
                    button1.Visible = false;
                    labelSubCase.Visible = false;
                }

                // The subcase checkbox itself is hidden in this layout whatever its state.
                checkBoxSubcaseGraphicalSelection.Visible = false;
                comboBoxValueType.Visible = true;
                label4.Visible = true;
                maskedTextBoxDistanceX.Visible = false;
                label5.Visible = false;
                button3.Visible = false;
                checkBoxRangeConstraint.Visible = false;
                // Only untouched fields are reset here: selections to Texts.strAll and points to
                // "21".
                if (!maskedTextBoxBarsNumbersModif)
                    maskedTextBoxBarsNumbers.Text = Texts.strAll;
                if (!maskedTextBoxCasesNumbersModif)
                    maskedTextBoxCasesNumbers.Text = Texts.strAll;
                if (!maskedTextBoxSubCasesModif)
                    maskedTextBoxSubCases.Text = Texts.strAll;
                if (!maskedTextBoxPointsModif)
                    maskedTextBoxPoints.Text = "21";
                maskedTextBoxPoints.Visible = true;
                button2.Visible = true;
                label8.Visible = true;
                label9.Visible = true;

            }
            else if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeSectionForceValue)
            {
                
                // The section-force-value layout mirrors the one above: subcases, distance and
                // range constraint shown, value type and points hidden.
                if (!checkBoxSubcaseGraphicalSelection.Checked)
                {
                    maskedTextBoxSubCases.Visible = true;
                    button1.Visible = true;
                    labelSubCase.Visible = true;
                }
                checkBoxSubcaseGraphicalSelection.Visible = true;
                comboBoxValueType.Visible = false;
                label4.Visible = false;
                maskedTextBoxDistanceX.Visible = true;
                label5.Visible = true;
                button3.Visible = true;
                checkBoxRangeConstraint.Visible = true;
                // Untouched selections become "1" rather than the all text in this mode.
                if (!maskedTextBoxCasesNumbersModif)
                    maskedTextBoxCasesNumbers.Text = "1";
                if (!maskedTextBoxSubCasesModif)
                    maskedTextBoxSubCases.Text = "1";
                if (!maskedTextBoxBarsNumbersModif)
                    maskedTextBoxBarsNumbers.Text = "1";
                // Points are still defaulted to "21" although the field is hidden in this layout,
                // so buttonOK_Click sends that value.
                if (!maskedTextBoxPointsModif)
                    maskedTextBoxPoints.Text = "21";
                maskedTextBoxPoints.Visible = false;
                button2.Visible = false;
                label8.Visible = false;
                label9.Visible = false;
            }
        }

        /// <summary>
        /// Runs setControlsState on every info-type change, so the layout and untouched defaults
        /// follow the selection.
        /// </summary>
        private void comboBoxInfoType_SelectedValueChanged(object sender, EventArgs e)
        {
            setControlsState();
        }
        #endregion

        private void checkBoxSubcaseGraphicalSelection_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as the other graphical checkboxes, for the subcase field, labelSubCase
            // and button1.
            maskedTextBoxSubCasesModif = true;
            maskedTextBoxSubCases.Enabled = !checkBoxSubcaseGraphicalSelection.Checked;
            labelSubCase.Enabled = !checkBoxSubcaseGraphicalSelection.Checked;
            button1.Enabled = !checkBoxSubcaseGraphicalSelection.Checked;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The flag is set before SelectRange so an info-type change later keeps the chosen
            // subcases.
            maskedTextBoxSubCasesModif = true;
            SelectRange(Texts.strSelectCell, maskedTextBoxSubCases);

        }
        private void maskedTextBoxSubCases_Click(object sender, EventArgs e)
        {
            // Records the subcases box as the active one until it loses focus.
            activeMaskedTextBox = maskedTextBoxSubCases;
        }

        private void maskedTextBoxSubCases_Leave(object sender, EventArgs e)
        {
            activeMaskedTextBox = null;
        }

        private void maskedTextBoxDistanceX_Leave(object sender, EventArgs e)
        {
            activeMaskedTextBox = null;
        }

        private void maskedTextBoxBarsNumbers_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any typed character marks the bars field as edited, even if it is deleted again
            // afterwards.
            maskedTextBoxBarsNumbersModif = true;
        }

        private void maskedTextBoxCasesNumbers_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any typed character marks the cases field as edited.
            maskedTextBoxCasesNumbersModif = true;
        }

        private void maskedTextBoxSubCases_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any typed character marks the subcases field as edited.
            maskedTextBoxSubCasesModif = true;
        }

        private void maskedTextBoxPoints_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any typed character marks the points field as edited, so "21" is no longer written
            // over it.
            maskedTextBoxPointsModif = true;
        }

        private void maskedTextBoxPoints_Leave(object sender, EventArgs e)
        {
            activeMaskedTextBox = null;
        }

        private void maskedTextBoxPoints_Click(object sender, EventArgs e)
        {
            activeMaskedTextBox = maskedTextBoxPoints;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // The flag is set before SelectRange so the chosen points value survives later layout
            // switches.
            maskedTextBoxPointsModif = true;
            SelectRange(Texts.strSelectCell, maskedTextBoxPoints);
        }

    }

}
