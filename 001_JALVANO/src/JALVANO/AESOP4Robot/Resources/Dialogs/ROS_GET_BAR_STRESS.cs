/*
 * Edits the parameters of one bar stress query in a modal form. On load it parses any existing
 * command in strCmd into the controls, checking nine values in order and falling back to defaults
 * on the first mismatch. On OK it maps the localized control texts back to fixed keywords, builds
 * and embeds the new procedure, and writes it. Four "Modif" flags record which input boxes hold a
 * user-chosen or loaded value. When the info type changes, setControlsState shows the controls for
 * that type and refills only the boxes whose flag is still false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using JALVANO.AESOP4Robot.Resources.Strings;

namespace JALVANO.AESOP4Robot.Resources.Dialogs {
	/// <summary>
	/// Dialog built on the Wizard base, whose strCmd, strProcedure, SelectRange and
	/// activeMaskedTextBox members it uses to read the old command, hold the new one and pick cell
	/// ranges.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(false)]
	class ROS_GET_BAR_STRESS : Wizard {
		/// <summary>
		/// Container that owns toolTip1, so Dispose can free it with the other components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// When false, setControlsState may overwrite the bar numbers box with its default text.
		/// Typing, the range button or toggling graphical selection sets it true, and a successful
		/// load also sets it true.
		/// </summary>
		private bool maskedTextBoxBarsNumbersModif = false;
		private bool maskedTextBoxCasesNumbersModif = false;
		private bool maskedTextBoxSubCasesModif = false;
		private bool maskedTextBoxPointsModif = false;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox maskedTextBoxBarsNumbers;
		private System.Windows.Forms.CheckBox checkBoxBarsGraphicalSelection;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckBox checkBoxCasesGraphicalSelection;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox maskedTextBoxCasesNumbers;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox comboBoxInfoType;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox maskedTextBoxDistanceX;
		private System.Windows.Forms.CheckBox checkBoxRangeConstraint;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBoxValueType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxForce;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.CheckBox checkBoxSubcaseGraphicalSelection;
		private System.Windows.Forms.Label labelSubCase;
		private System.Windows.Forms.TextBox maskedTextBoxSubCases;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox maskedTextBoxPoints;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// These values are provisional: the Load handler runs later and either fills the controls
		/// from strCmd or resets them to its own defaults.
		/// </summary>
		public ROS_GET_BAR_STRESS() {
			InitializeComponent();
			maskedTextBoxDistanceX.Text = "0";
			maskedTextBoxBarsNumbers.Text = Texts.strAll;
			maskedTextBoxCasesNumbers.Text = Texts.strAll;
			comboBoxInfoType.Focus();
		}
		/// <summary>
		/// Left empty, so this hook takes no action for this dialog.
		/// </summary>
		public override void SelectRangeComplette(string Id, string Address) {
		}
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
		}
		private void groupBox1_Enter(object sender, EventArgs e) {
		}

		/// <summary>
		/// Collects every control into a quoted keyword list and stores it as the procedure. The
		/// order of list items after the form name matches the order in which Load reads arv[0] to
		/// arv[8].
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e) {
			string strBarString = "";
			string strPosition = maskedTextBoxDistanceX.Text;
			string strX_ABS_SEC_CONSTR = "";
			string strEffortTypeString = "";
			string strCaseString = "";
			string strEffortValueType = "";
			string strInfoString = "";
			string strInfoParam = "";
			// Normalises a decimal comma, e.g. "1,5" becomes "1.5". The position is the only value
			// that is neither quoted nor passed through QuotMe.
			if (strPosition.Contains(",")) {
				strPosition = strPosition.Replace(",", ".");
			}
			// Checked means the section position is relative (X_SEC_REL); unchecked means absolute
			// (X_SEC_ABS), the same pair Load accepts for arv[3].
			if (checkBoxRangeConstraint.Checked) {
				strX_ABS_SEC_CONSTR = "X_SEC_REL";
			} else {
				strX_ABS_SEC_CONSTR = "X_SEC_ABS";
			}
			// Maps the localized force text to its keyword; these are the same ten keywords Load
			// checks for arv[6]. If no text matches, the string stays empty and is later sent as a
			// pair of quotes with nothing between them.
			if (comboBoxForce.Text == Texts.strBarStressSMax)
				strEffortTypeString = "SMAX";
			else if (comboBoxForce.Text == Texts.strBarStressSMin)
				strEffortTypeString = "SMIN";
			else if (comboBoxForce.Text == Texts.strBarStressSMaxMY)
				strEffortTypeString = "SMAXMY";
			else if (comboBoxForce.Text == Texts.strBarStressSMinMY)
				strEffortTypeString = "SMINMY";
			else if (comboBoxForce.Text == Texts.strBarStressSMaxMZ)
				strEffortTypeString = "SMAXMZ";
			else if (comboBoxForce.Text == Texts.strBarStressSMinMZ)
				strEffortTypeString = "SMINMZ";
			else if (comboBoxForce.Text == Texts.strBarStressFXSX)
				strEffortTypeString = "FXSX";
			else if (comboBoxForce.Text == Texts.strBarStressShearY)
				strEffortTypeString = "SHEARY";
			else if (comboBoxForce.Text == Texts.strBarStressShearZ)
				strEffortTypeString = "SHEARZ";
			else if (comboBoxForce.Text == Texts.strBarStressTorsion)
				strEffortTypeString = "TORSION";
			// Only Min and Max map to keywords; any other value-type text leaves
			// strEffortValueType empty.
			if (comboBoxValueType.Text == Texts.strBarEffortValueTypeMin)
				strEffortValueType = "MIN";
			else if (comboBoxValueType.Text == Texts.strBarEffortValueTypeMax)
				strEffortValueType = "MAX";
			// Maps to the six info keywords that Load accepts for arv[0].
			if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeBarNumber)
				strInfoString = "BAR_NUMBER";
			else if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeCaseComponentNumber)
				strInfoString = "CASE_COMPONENT_NUMBER";
			else if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeCaseNumber)
				strInfoString = "CASE_NUMBER";
			else if (comboBoxInfoType.Text == Texts.strBarStressInfoTypeSectionForceValue)
				strInfoString = "EFFORT_VALUE";
			else if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeSectionPosition)
				strInfoString = "SECTION_POSITION";
			else if (comboBoxInfoType.Text == Texts.strBarStressValueTypeSingleBarSection)
				strInfoString = "EXTREMUM";
			// Graphical selection overrides whatever is typed in the box.
			if (checkBoxBarsGraphicalSelection.Checked) {
				strBarString = "SELECTION_GRAPHICAL";
			} else {
				// An empty box is sent as the localized all text, not as a keyword.
				if (maskedTextBoxBarsNumbers.Text.Length == 0) {
					strBarString = Texts.strAll;
				} else {
					strBarString = maskedTextBoxBarsNumbers.Text;
				}
			}
			if (checkBoxCasesGraphicalSelection.Checked) {
				strCaseString = "SELECTION_GRAPHICAL";
			} else {
				if (maskedTextBoxCasesNumbers.Text.Length == 0) {
					strCaseString = Texts.strAll;
				} else {
					strCaseString = maskedTextBoxCasesNumbers.Text;
				}
			}
			// Unlike bars and cases, an empty sub case box is passed on as it is, with no
			// fallback.
			if (checkBoxSubcaseGraphicalSelection.Checked) {
				strInfoParam = "SELECTION_GRAPHICAL";
			} else {
				strInfoParam = maskedTextBoxSubCases.Text;
			}
			// Both separators become commas, so "1;2 5" becomes "1,2,5". Semicolons are replaced
			// first, so "1; 2" turns into "1,,2".
			strBarString = strBarString.Replace(";", ",");
			strBarString = strBarString.Replace(" ", ",");
			QuotMe(ref strBarString);
			strCaseString = strCaseString.Replace(";", ",");
			strCaseString = strCaseString.Replace(" ", ",");
			QuotMe(ref strCaseString);
			strInfoParam = strInfoParam.Replace(";", ",");
			strInfoParam = strInfoParam.Replace(" ", ",");
			QuotMe(ref strInfoParam);
			// The points text gets no separator replacement, only QuotMe.
			string npstrPoints = maskedTextBoxPoints.Text;
			QuotMe(ref npstrPoints);

			// Keyword values are wrapped in double quotes here, which is the form Load compares
			// against, e.g. "\"MIN\"".
			strEffortValueType = "\"" + strEffortValueType + "\"";
			strEffortTypeString = "\"" + strEffortTypeString + "\"";
			strInfoString = "\"" + strInfoString + "\"";
			strX_ABS_SEC_CONSTR = "\"" + strX_ABS_SEC_CONSTR + "\"";
			ArrayList arv = new ArrayList();
			arv.Add(this.Name);
			arv.Add(strInfoString);
			arv.Add(strBarString);
			arv.Add(strPosition);
			arv.Add(strX_ABS_SEC_CONSTR);
			arv.Add(strCaseString);
			arv.Add(strEffortValueType);
			arv.Add(strEffortTypeString);
			arv.Add(strInfoParam);
			arv.Add(npstrPoints);

			// BuildCmd turns the list into the procedure text, and EmbeedCmd then combines it with
			// the command the dialog was opened with.
			strProcedure = WizardsUtils.BuildCmd(arv);
			strProcedure = WizardsUtils.EmbeedCmd(strCmd, strProcedure);
			// The procedure is cleaned and written before DialogResult is set and the form closes.
			CleanBarsDlg();
			WriteProcedure();
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Toggling counts as a modification, so a later info-type change will not reset the bar
		/// numbers. The box, its label and its range button are disabled while graphical selection
		/// is on.
		/// </summary>
		private void checkBoxBarsGraphicalSelection_CheckedChanged(object sender, EventArgs e) {
			maskedTextBoxBarsNumbersModif = true;
			maskedTextBoxBarsNumbers.Enabled = !checkBoxBarsGraphicalSelection.Checked;
			label2.Enabled = !checkBoxBarsGraphicalSelection.Checked;
			button4.Enabled = !checkBoxBarsGraphicalSelection.Checked;
		}

		private void buttonCancel_Click(object sender, EventArgs e) {
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Replaces the designer's combo items with the localized Texts entries. It then restores
		/// the dialog from strCmd, applies defaults if that fails, and finally sets control
		/// visibility.
		/// </summary>
		private void ROS_GET_BAR_STRESS_Load(object sender, EventArgs e) {
			toolTip1.SetToolTip(button3, Texts.strCellAddressTooltip);
			toolTip1.SetToolTip(button4, Texts.strCellAddressTooltip);
			toolTip1.SetToolTip(button5, Texts.strCellAddressTooltip);
			toolTip1.SetToolTip(button2, Texts.strCellAddressTooltip);
			// The combos are sorted, so items appear in alphabetical order of the localized text,
			// not in the order added here.
			comboBoxForce.Items.Clear();
			comboBoxForce.Items.Add(Texts.strBarStressSMax);
			comboBoxForce.Items.Add(Texts.strBarStressSMin);
			comboBoxForce.Items.Add(Texts.strBarStressSMaxMY);
			comboBoxForce.Items.Add(Texts.strBarStressSMinMY);
			comboBoxForce.Items.Add(Texts.strBarStressSMaxMZ);
			comboBoxForce.Items.Add(Texts.strBarStressSMinMZ);
			comboBoxForce.Items.Add(Texts.strBarStressFXSX);
			comboBoxForce.Items.Add(Texts.strBarStressShearY);
			comboBoxForce.Items.Add(Texts.strBarStressShearZ);
			comboBoxForce.Items.Add(Texts.strBarStressTorsion);
			comboBoxValueType.Items.Clear();
			comboBoxValueType.Items.Add(Texts.strBarEffortValueTypeMin);
			comboBoxValueType.Items.Add(Texts.strBarEffortValueTypeMax);
			comboBoxInfoType.Items.Clear();
			comboBoxInfoType.Items.Add(Texts.strBarEffortInfoTypeBarNumber);
			comboBoxInfoType.Items.Add(Texts.strBarEffortInfoTypeCaseComponentNumber);
			comboBoxInfoType.Items.Add(Texts.strBarEffortInfoTypeCaseNumber);
			comboBoxInfoType.Items.Add(Texts.strBarStressInfoTypeSectionForceValue);
			comboBoxInfoType.Items.Add(Texts.strBarEffortInfoTypeSectionPosition);
			comboBoxInfoType.Items.Add(Texts.strBarStressValueTypeSingleBarSection);

			ArrayList arv = new ArrayList();
			bool defautValue = false;
			long errParam = -1;
			// ParseParams fills arv only when there is a previous command; otherwise every control
			// falls through to the defaults below.
			if (strCmd.Length > 0) {
				WizardsUtils.ParseParams(strCmd, ref arv);
			}
			if (strCmd.Length > 0) {
				// The assert only reports in debug builds; the following if still treats any other
				// count as an error at index 0.
				System.Diagnostics.Debug.Assert(arv.Count == 9, "Invalid numbers of parameters");
				if (arv.Count == 9) {
					// errParam holds the index of the first value that failed to match, or -1.
					// Each later block is skipped once it is set.
					if (errParam == -1) {
						// The info type is restored first. Setting its text fires
						// setControlsState, which can refill the boxes with defaults, and the
						// saved bar, case, sub case and points values then overwrite those
						// defaults.
						if ((string)arv[0] == "\"BAR_NUMBER\"")
							comboBoxInfoType.Text = Texts.strBarEffortInfoTypeBarNumber;
						else if ((string)arv[0] == "\"CASE_COMPONENT_NUMBER\"")
							comboBoxInfoType.Text = Texts.strBarEffortInfoTypeCaseComponentNumber;
						else if ((string)arv[0] == "\"CASE_NUMBER\"")
							comboBoxInfoType.Text = Texts.strBarEffortInfoTypeCaseNumber;
						else if ((string)arv[0] == "\"EFFORT_VALUE\"")
							comboBoxInfoType.Text = Texts.strBarStressInfoTypeSectionForceValue;
						else if ((string)arv[0] == "\"SECTION_POSITION\"")
							comboBoxInfoType.Text = Texts.strBarEffortInfoTypeSectionPosition;
						else if ((string)arv[0] == "\"EXTREMUM\"")
							comboBoxInfoType.Text = Texts.strBarStressValueTypeSingleBarSection;
						else {
							errParam = 0;
						}
					}

					if (errParam == -1) {
						if ((string)arv[1] == "\"SELECTION_ALL\"")
							maskedTextBoxBarsNumbers.Text = Texts.strAll;
						else if ((string)arv[1] == "\"SELECTION_GRAPHICAL\"") {
							checkBoxBarsGraphicalSelection.Checked = true;
						}
						else if (((string)arv[1]).Length > 0) {
							maskedTextBoxBarsNumbers.Text = (string)arv[1];
						}
						else {
							errParam = 1;
						}
					}

					// The position text is copied without any checks; only an empty string counts
					// as an error.
					if (errParam == -1) {
						if (((string)arv[2]).Length > 0) {
							maskedTextBoxDistanceX.Text = (string)arv[2];
						} else {
							errParam = 2;
						}
					}

					if (errParam == -1) {
						if ((string)arv[3] == "\"X_SEC_REL\"")
							checkBoxRangeConstraint.Checked = true;
						else if ((string)arv[3] == "\"X_SEC_ABS\"")
							checkBoxRangeConstraint.Checked = false;
						else {
							errParam = 3;
						}
					}

					if (errParam == -1) {
						if ((string)arv[4] == "\"SELECTION_ALL\"")
							maskedTextBoxCasesNumbers.Text = Texts.strAll;
						else if ((string)arv[4] == "\"SELECTION_GRAPHICAL\"") {
							checkBoxCasesGraphicalSelection.Checked = true;
						}
						else if (((string)arv[4]).Length > 0) {
							maskedTextBoxCasesNumbers.Text = (string)arv[4];
						}
						else {
							errParam = 4;
						}
					}

					if (errParam == -1) {
						if ((string)arv[5] == "\"MIN\"")
							comboBoxValueType.Text = Texts.strBarEffortValueTypeMin;
						else if ((string)arv[5] == "\"MAX\"")
							comboBoxValueType.Text = Texts.strBarEffortValueTypeMax;
						else {
							errParam = 5;
						}
					}

					if (errParam == -1) {
						if ((string)arv[6] == "\"SMAX\"")
							comboBoxForce.Text = Texts.strBarStressSMax;
						else if ((string)arv[6] == "\"SMIN\"")
							comboBoxForce.Text = Texts.strBarStressSMin;
						else if ((string)arv[6] == "\"SMAXMY\"")
							comboBoxForce.Text = Texts.strBarStressSMaxMY;
						else if ((string)arv[6] == "\"SMINMY\"")
							comboBoxForce.Text = Texts.strBarStressSMinMY;
						else if ((string)arv[6] == "\"SMAXMZ\"")
							comboBoxForce.Text = Texts.strBarStressSMaxMZ;
						else if ((string)arv[6] == "\"SMINMZ\"")
							comboBoxForce.Text = Texts.strBarStressSMinMZ;
						else if ((string)arv[6] == "\"FXSX\"")
							comboBoxForce.Text = Texts.strBarStressFXSX;
						else if ((string)arv[6] == "\"SHEARY\"")
							comboBoxForce.Text = Texts.strBarStressShearY;
						else if ((string)arv[6] == "\"SHEARZ\"")
							comboBoxForce.Text = Texts.strBarStressShearZ;
						else if ((string)arv[6] == "\"TORSION\"")
							comboBoxForce.Text = Texts.strBarStressTorsion;
						else {
							errParam = 6;
						}
					}

					if (errParam == -1) {
						if ((string)arv[7] == "\"SELECTION_ALL\"") {
							maskedTextBoxSubCases.Text = Texts.strAll;
						}
						else if ((string)arv[7] == "\"SELECTION_GRAPHICAL\"") {
							checkBoxSubcaseGraphicalSelection.Checked = true;
						}
						else if (((string)arv[7]).Length > 0) {
							maskedTextBoxSubCases.Text = (string)arv[7];
						}
						else {
							errParam = 7;
						}
					}

					if (errParam == -1) {
						if (((string)arv[8]).Length > 0)
							maskedTextBoxPoints.Text = (string)arv[8];
						else
							errParam = 8;
					}
				}
				else {
					errParam = 0;
				}
			}
			// Defaults apply when there is no command or when any value failed. For example, a
			// command with eight values sets errParam to 0 and the whole form resets.
			if (strCmd.Length > 0 && errParam != -1) {
				defautValue = true;
			} else if (strCmd.Length > 0 && errParam == -1) {
				defautValue = false;
			} else {
				defautValue = true;
			}
			if (defautValue == true) {
				// Index 0 is the alphabetically first localized item, which is not necessarily the
				// first one added.
				comboBoxForce.SelectedIndex = 0;
				comboBoxInfoType.SelectedIndex = 0;
				comboBoxValueType.SelectedIndex = 0;
				comboBoxInfoType.SelectedIndex = 0;
				maskedTextBoxBarsNumbers.Text = Texts.strAll;
				maskedTextBoxCasesNumbers.Text = Texts.strAll;
				maskedTextBoxSubCases.Text = Texts.strAll;
				checkBoxBarsGraphicalSelection.Checked = false;
				checkBoxCasesGraphicalSelection.Checked = false;
				checkBoxSubcaseGraphicalSelection.Checked = false;
				checkBoxRangeConstraint.Checked = false;
				maskedTextBoxDistanceX.Text = "0";
			}
			// Runs after the defaults block, so it overrides flags that the CheckedChanged
			// handlers may have set while the checkboxes were being reset. Loaded values stay
			// protected; default values stay replaceable.
			maskedTextBoxBarsNumbersModif = !defautValue;
			maskedTextBoxCasesNumbersModif = !defautValue;
			maskedTextBoxSubCasesModif = !defautValue;
			maskedTextBoxPointsModif = !defautValue;
			// Runs after the value-type handler fired by the default selection, so the visibility
			// of the distance controls is settled here.
			setControlsState();
		}

		private void comboBox2_SelectedIndexChanged(object sender, EventArgs e) {
		}

		/// <summary>
		/// Same pattern as the bars checkbox, applied to the case number input.
		/// </summary>
		private void checkBoxCasesGraphicalSelection_CheckedChanged(object sender, EventArgs e) {
			maskedTextBoxCasesNumbersModif = true;
			maskedTextBoxCasesNumbers.Enabled = !checkBoxCasesGraphicalSelection.Checked;
			label3.Enabled = !checkBoxCasesGraphicalSelection.Checked;
			button5.Enabled = !checkBoxCasesGraphicalSelection.Checked;
		}

		/// <summary>
		/// The distance box has no modification flag, so picking its range needs no bookkeeping.
		/// </summary>
		private void button3_Click(object sender, EventArgs e) {
			SelectRange(Texts.strSelectCell, maskedTextBoxDistanceX);
		}

		/// <summary>
		/// Marks the box as modified before the range selection writes into it.
		/// </summary>
		private void button4_Click(object sender, EventArgs e) {
			maskedTextBoxBarsNumbersModif = true;
			SelectRange(Texts.strSelectCell, maskedTextBoxBarsNumbers);
		}

		private void button5_Click(object sender, EventArgs e) {
			maskedTextBoxCasesNumbersModif = true;
			SelectRange(Texts.strSelectCell, maskedTextBoxCasesNumbers);
		}

		/// <summary>
		/// Click sets activeMaskedTextBox to the box and Leave clears it to null, so the field
		/// names a box only between a click and leaving it.
		/// </summary>
		private void maskedTextBoxDistanceX_Click(object sender, EventArgs e) {
			activeMaskedTextBox = maskedTextBoxDistanceX;
		}

		private void maskedTextBoxBarsNumbers_Click(object sender, EventArgs e) {
			activeMaskedTextBox = maskedTextBoxBarsNumbers;
		}

		private void maskedTextBoxCasesNumbers_Click(object sender, EventArgs e) {
			activeMaskedTextBox = maskedTextBoxCasesNumbers;
		}

		/// <summary>
		/// Shows the distance controls only when the value-type text equals the single-bar-section
		/// text. Items added in Load are only Min and Max, so in that case the controls are hidden.
		/// </summary>
		private void comboBoxValueType_SelectedIndexChanged(object sender, EventArgs e) {
			bool bShow = (comboBoxValueType.Text == Texts.strBarEffortValueTypeSingleBarSection);
			maskedTextBoxDistanceX.Visible = bShow;
			label5.Visible = bShow;
			button3.Visible = bShow;
			checkBoxRangeConstraint.Visible = bShow;
		}

		/// <summary>
		/// The form handle is passed as an int to identify the owner of the help window.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			WizardsUtils.ShowHelp((int)this.Handle, E4RHelpResource.HIDD_JALVANO_4_ROBOT_FORM_RESULT_STRESS);
		}

		private void maskedTextBoxBarsNumbers_Leave(object sender, EventArgs e) {
			activeMaskedTextBox = null;
		}

		private void maskedTextBoxCasesNumbers_Leave(object sender, EventArgs e) {
			activeMaskedTextBox = null;
		}

		/// <summary>
		/// Two layouts exist: one for the section force value info type, and one for the five other
		/// info types. If the info text matches neither, for example when it is empty, no control
		/// is changed.
		/// </summary>
		private void setControlsState() {
			if (comboBoxInfoType.Text == Texts.strBarEffortInfoTypeBarNumber
					|| comboBoxInfoType.Text == Texts.strBarEffortInfoTypeCaseNumber
					|| comboBoxInfoType.Text == Texts.strBarEffortInfoTypeCaseComponentNumber
					|| comboBoxInfoType.Text == Texts.strBarStressValueTypeSingleBarSection
					|| comboBoxInfoType.Text == Texts.strBarEffortInfoTypeSectionPosition) {
				// The list-style info types need no sub case or section position, so those inputs
				// and their range buttons are hidden, while the value type and points inputs are
				// shown.
				maskedTextBoxSubCases.Visible = false;
				maskedTextBoxDistanceX.Visible = false;
				labelSubCase.Visible = false;
				checkBoxSubcaseGraphicalSelection.Visible = false;
				comboBoxValueType.Visible = true;
				label4.Visible = true;
				maskedTextBoxDistanceX.Visible = false;
				label5.Visible = false;
				checkBoxRangeConstraint.Visible = false;
				button3.Visible = false;
				button1.Visible = false;
				// Gestion de la valeur des TextBox
				if (maskedTextBoxBarsNumbersModif == false)
					maskedTextBoxBarsNumbers.Text = Texts.strAll;
				if (maskedTextBoxCasesNumbersModif == false)
					maskedTextBoxCasesNumbers.Text = Texts.strAll;
				if (maskedTextBoxSubCasesModif == false)
					maskedTextBoxSubCases.Text = Texts.strAll;
				// "21" is the points default in both layouts and is only applied while the points
				// box is unmodified.
				if (maskedTextBoxPointsModif == false)
					maskedTextBoxPoints.Text = "21";
				maskedTextBoxPoints.Visible = true;
				button2.Visible = true;
				label8.Visible = true;
				label9.Visible = true;
			} else if (comboBoxInfoType.Text == Texts.strBarStressInfoTypeSectionForceValue) {
				// The sub case input stays hidden while graphical sub case selection is checked.
				maskedTextBoxSubCases.Visible = !checkBoxSubcaseGraphicalSelection.Checked;
				// A single section value needs a position, so the distance and range-constraint
				// controls are shown and the min/max value type is hidden.
				maskedTextBoxDistanceX.Visible = true;
				labelSubCase.Visible = !checkBoxSubcaseGraphicalSelection.Checked;
				button1.Visible = !checkBoxSubcaseGraphicalSelection.Checked;
				checkBoxSubcaseGraphicalSelection.Visible = true;
				comboBoxValueType.Visible = false;
				label4.Visible = false;
				maskedTextBoxDistanceX.Visible = true;
				label5.Visible = true;
				checkBoxRangeConstraint.Visible = true;
				button3.Visible = true;
				// Gestion des Textbox
				if (maskedTextBoxCasesNumbersModif == false)
					maskedTextBoxCasesNumbers.Text = "1";
				// Unmodified boxes get "1" in this layout (cases above, sub cases here, bars
				// below), a single item rather than all.
				if (maskedTextBoxSubCasesModif == false)
					maskedTextBoxSubCases.Text = "1";
				if (maskedTextBoxBarsNumbersModif == false)
					maskedTextBoxBarsNumbers.Text = "1";
				if (maskedTextBoxPointsModif == false)
					maskedTextBoxPoints.Text = "21";
				// The points box is hidden but its text is still set and still sent when OK builds
				// the command.
				maskedTextBoxPoints.Visible = false;
				button2.Visible = false;
				label8.Visible = false;
				label9.Visible = false;
			}
		}

		/// <summary>
		/// Fires whenever the info selection changes, including when Load sets the text or the
		/// index.
		/// </summary>
		private void comboBoxInfoType_SelectedValueChanged(object sender, EventArgs e) {
			setControlsState();
		}

		/// <summary>
		/// Unlike the bars and cases checkboxes, this one hides the sub case controls instead of
		/// disabling them.
		/// </summary>
		private void checkBoxSubcaseGraphicalSelection_CheckedChanged(object sender, EventArgs e) {
			maskedTextBoxSubCasesModif = true;
			maskedTextBoxSubCases.Visible = !checkBoxSubcaseGraphicalSelection.Checked;
			labelSubCase.Visible = !checkBoxSubcaseGraphicalSelection.Checked;
			button1.Visible = !checkBoxSubcaseGraphicalSelection.Checked;
		}

		/// <summary>
		/// Sets the flag first so setControlsState will not overwrite the chosen sub case range.
		/// </summary>
		private void button1_Click(object sender, EventArgs e) {
			maskedTextBoxSubCasesModif = true;
			SelectRange(Texts.strSelectCell, maskedTextBoxSubCases);
		}

		private void maskedTextBoxDistanceX_Leave(object sender, EventArgs e) {
			activeMaskedTextBox = null;
		}

		private void maskedTextBoxSubCases_Click(object sender, EventArgs e) {
			activeMaskedTextBox = maskedTextBoxSubCases;
		}

		private void maskedTextBoxSubCases_Leave(object sender, EventArgs e) {
			activeMaskedTextBox = null;
		}

		/// <summary>
		/// Any key press, even one that leaves the text unchanged, marks the box as user-set.
		/// </summary>
		private void maskedTextBoxBarsNumbers_KeyPress(object sender, KeyPressEventArgs e) {
			maskedTextBoxBarsNumbersModif = true;
		}

		private void maskedTextBoxCasesNumbers_KeyPress(object sender, KeyPressEventArgs e) {
			maskedTextBoxCasesNumbersModif = true;
		}

		private void maskedTextBoxSubCases_KeyPress(object sender, KeyPressEventArgs e) {
			maskedTextBoxSubCasesModif = true;
		}

		private void maskedTextBoxPoints_Click(object sender, EventArgs e) {
			activeMaskedTextBox = maskedTextBoxPoints;
		}


		private void maskedTextBoxPoints_Leave(object sender, EventArgs e) {
			activeMaskedTextBox = null;
		}

		private void maskedTextBoxPoints_KeyPress(object sender, KeyPressEventArgs e) {
			maskedTextBoxPointsModif = true;
		}

		/// <summary>
		/// Same pattern as the other range buttons, applied to the points box.
		/// </summary>
		private void button2_Click(object sender, EventArgs e) {
			maskedTextBoxPointsModif = true;
			SelectRange(Texts.strSelectCell, maskedTextBoxPoints);
		}

		/// <summary>
		/// Frees the components container (the tooltip) before the base form disposes its controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout and event wiring. The combo items added here from resources are cleared
		/// and replaced in Load. AcceptButton and CancelButton bind Enter and Escape to the OK and
		/// Cancel handlers.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ROS_GET_BAR_STRESS));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.maskedTextBoxPoints = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.checkBoxSubcaseGraphicalSelection = new System.Windows.Forms.CheckBox();
			this.labelSubCase = new System.Windows.Forms.Label();
			this.maskedTextBoxSubCases = new System.Windows.Forms.TextBox();
			this.button5 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.checkBoxCasesGraphicalSelection = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.maskedTextBoxCasesNumbers = new System.Windows.Forms.TextBox();
			this.checkBoxBarsGraphicalSelection = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.maskedTextBoxBarsNumbers = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.comboBoxInfoType = new System.Windows.Forms.ComboBox();
			this.maskedTextBoxDistanceX = new System.Windows.Forms.TextBox();
			this.comboBoxValueType = new System.Windows.Forms.ComboBox();
			this.comboBoxForce = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.checkBoxRangeConstraint = new System.Windows.Forms.CheckBox();
			this.button3 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.button2);
			this.groupBox1.Controls.Add(this.maskedTextBoxPoints);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.checkBoxSubcaseGraphicalSelection);
			this.groupBox1.Controls.Add(this.labelSubCase);
			this.groupBox1.Controls.Add(this.maskedTextBoxSubCases);
			this.groupBox1.Controls.Add(this.button5);
			this.groupBox1.Controls.Add(this.button4);
			this.groupBox1.Controls.Add(this.checkBoxCasesGraphicalSelection);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.maskedTextBoxCasesNumbers);
			this.groupBox1.Controls.Add(this.checkBoxBarsGraphicalSelection);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.maskedTextBoxBarsNumbers);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// button2
			// 
			this.button2.Image = global::JALVANO.AESOP4Robot.Properties.Resources.Range;
			resources.ApplyResources(this.button2, "button2");
			this.button2.Name = "button2";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// maskedTextBoxPoints
			// 
			resources.ApplyResources(this.maskedTextBoxPoints, "maskedTextBoxPoints");
			this.maskedTextBoxPoints.Name = "maskedTextBoxPoints";
			this.maskedTextBoxPoints.Click += new System.EventHandler(this.maskedTextBoxPoints_Click);
			this.maskedTextBoxPoints.Leave += new System.EventHandler(this.maskedTextBoxPoints_Leave);
			this.maskedTextBoxPoints.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBoxPoints_KeyPress);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// button1
			// 
			this.button1.Image = global::JALVANO.AESOP4Robot.Properties.Resources.Range;
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// checkBoxSubcaseGraphicalSelection
			// 
			resources.ApplyResources(this.checkBoxSubcaseGraphicalSelection, "checkBoxSubcaseGraphicalSelection");
			this.checkBoxSubcaseGraphicalSelection.Name = "checkBoxSubcaseGraphicalSelection";
			this.checkBoxSubcaseGraphicalSelection.UseVisualStyleBackColor = true;
			this.checkBoxSubcaseGraphicalSelection.CheckedChanged += new System.EventHandler(this.checkBoxSubcaseGraphicalSelection_CheckedChanged);
			// 
			// labelSubCase
			// 
			resources.ApplyResources(this.labelSubCase, "labelSubCase");
			this.labelSubCase.Name = "labelSubCase";
			// 
			// maskedTextBoxSubCases
			// 
			resources.ApplyResources(this.maskedTextBoxSubCases, "maskedTextBoxSubCases");
			this.maskedTextBoxSubCases.Name = "maskedTextBoxSubCases";
			this.maskedTextBoxSubCases.Click += new System.EventHandler(this.maskedTextBoxSubCases_Click);
			this.maskedTextBoxSubCases.Leave += new System.EventHandler(this.maskedTextBoxSubCases_Leave);
			this.maskedTextBoxSubCases.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBoxSubCases_KeyPress);
			// 
			// button5
			// 
			this.button5.Image = global::JALVANO.AESOP4Robot.Properties.Resources.Range;
			resources.ApplyResources(this.button5, "button5");
			this.button5.Name = "button5";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button4
			// 
			this.button4.Image = global::JALVANO.AESOP4Robot.Properties.Resources.Range;
			resources.ApplyResources(this.button4, "button4");
			this.button4.Name = "button4";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// checkBoxCasesGraphicalSelection
			// 
			resources.ApplyResources(this.checkBoxCasesGraphicalSelection, "checkBoxCasesGraphicalSelection");
			this.checkBoxCasesGraphicalSelection.Name = "checkBoxCasesGraphicalSelection";
			this.checkBoxCasesGraphicalSelection.UseVisualStyleBackColor = true;
			this.checkBoxCasesGraphicalSelection.CheckedChanged += new System.EventHandler(this.checkBoxCasesGraphicalSelection_CheckedChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// maskedTextBoxCasesNumbers
			// 
			resources.ApplyResources(this.maskedTextBoxCasesNumbers, "maskedTextBoxCasesNumbers");
			this.maskedTextBoxCasesNumbers.Name = "maskedTextBoxCasesNumbers";
			this.maskedTextBoxCasesNumbers.Click += new System.EventHandler(this.maskedTextBoxCasesNumbers_Click);
			this.maskedTextBoxCasesNumbers.Leave += new System.EventHandler(this.maskedTextBoxCasesNumbers_Leave);
			this.maskedTextBoxCasesNumbers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBoxCasesNumbers_KeyPress);
			// 
			// checkBoxBarsGraphicalSelection
			// 
			resources.ApplyResources(this.checkBoxBarsGraphicalSelection, "checkBoxBarsGraphicalSelection");
			this.checkBoxBarsGraphicalSelection.Name = "checkBoxBarsGraphicalSelection";
			this.checkBoxBarsGraphicalSelection.UseVisualStyleBackColor = true;
			this.checkBoxBarsGraphicalSelection.CheckedChanged += new System.EventHandler(this.checkBoxBarsGraphicalSelection_CheckedChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// maskedTextBoxBarsNumbers
			// 
			resources.ApplyResources(this.maskedTextBoxBarsNumbers, "maskedTextBoxBarsNumbers");
			this.maskedTextBoxBarsNumbers.Name = "maskedTextBoxBarsNumbers";
			this.maskedTextBoxBarsNumbers.Click += new System.EventHandler(this.maskedTextBoxBarsNumbers_Click);
			this.maskedTextBoxBarsNumbers.Leave += new System.EventHandler(this.maskedTextBoxBarsNumbers_Leave);
			this.maskedTextBoxBarsNumbers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBoxBarsNumbers_KeyPress);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// comboBoxInfoType
			// 
			this.comboBoxInfoType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxInfoType.FormattingEnabled = true;
			this.comboBoxInfoType.Items.AddRange(new object[] {
            resources.GetString("comboBoxInfoType.Items"),
            resources.GetString("comboBoxInfoType.Items1"),
            resources.GetString("comboBoxInfoType.Items2"),
            resources.GetString("comboBoxInfoType.Items3"),
            resources.GetString("comboBoxInfoType.Items4")});
			resources.ApplyResources(this.comboBoxInfoType, "comboBoxInfoType");
			this.comboBoxInfoType.Name = "comboBoxInfoType";
			this.comboBoxInfoType.Sorted = true;
			this.comboBoxInfoType.SelectedValueChanged += new System.EventHandler(this.comboBoxInfoType_SelectedValueChanged);
			// 
			// maskedTextBoxDistanceX
			// 
			resources.ApplyResources(this.maskedTextBoxDistanceX, "maskedTextBoxDistanceX");
			this.maskedTextBoxDistanceX.Name = "maskedTextBoxDistanceX";
			this.maskedTextBoxDistanceX.Click += new System.EventHandler(this.maskedTextBoxDistanceX_Click);
			this.maskedTextBoxDistanceX.Leave += new System.EventHandler(this.maskedTextBoxDistanceX_Leave);
			// 
			// comboBoxValueType
			// 
			resources.ApplyResources(this.comboBoxValueType, "comboBoxValueType");
			this.comboBoxValueType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxValueType.FormattingEnabled = true;
			this.comboBoxValueType.Items.AddRange(new object[] {
            resources.GetString("comboBoxValueType.Items"),
            resources.GetString("comboBoxValueType.Items1"),
            resources.GetString("comboBoxValueType.Items2")});
			this.comboBoxValueType.Name = "comboBoxValueType";
			this.comboBoxValueType.Sorted = true;
			this.comboBoxValueType.SelectedIndexChanged += new System.EventHandler(this.comboBoxValueType_SelectedIndexChanged);
			// 
			// comboBoxForce
			// 
			resources.ApplyResources(this.comboBoxForce, "comboBoxForce");
			this.comboBoxForce.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxForce.FormattingEnabled = true;
			this.comboBoxForce.Items.AddRange(new object[] {
            resources.GetString("comboBoxForce.Items"),
            resources.GetString("comboBoxForce.Items1"),
            resources.GetString("comboBoxForce.Items2"),
            resources.GetString("comboBoxForce.Items3"),
            resources.GetString("comboBoxForce.Items4"),
            resources.GetString("comboBoxForce.Items5")});
			this.comboBoxForce.Name = "comboBoxForce";
			this.comboBoxForce.Sorted = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// checkBoxRangeConstraint
			// 
			resources.ApplyResources(this.checkBoxRangeConstraint, "checkBoxRangeConstraint");
			this.checkBoxRangeConstraint.Name = "checkBoxRangeConstraint";
			this.checkBoxRangeConstraint.UseVisualStyleBackColor = true;
			// 
			// button3
			// 
			this.button3.Image = global::JALVANO.AESOP4Robot.Properties.Resources.Range;
			resources.ApplyResources(this.button3, "button3");
			this.button3.Name = "button3";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.comboBoxValueType);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.comboBoxForce);
			this.groupBox2.Controls.Add(this.button3);
			this.groupBox2.Controls.Add(this.checkBoxRangeConstraint);
			this.groupBox2.Controls.Add(this.maskedTextBoxDistanceX);
			this.groupBox2.Controls.Add(this.label5);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// linkLabel1
			// 
			resources.ApplyResources(this.linkLabel1, "linkLabel1");
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.TabStop = true;
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// ROS_GET_BAR_STRESS
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.comboBoxInfoType);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ROS_GET_BAR_STRESS";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.ROS_GET_BAR_STRESS_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
