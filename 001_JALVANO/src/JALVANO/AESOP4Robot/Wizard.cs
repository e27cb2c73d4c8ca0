namespace JALVANO.AESOP4Robot
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using JALVANO.AESOP4Robot.Resources.Strings;

    /// <summary>
    /// A formula wizard as the add-in opens it: shown over the host window, optionally filled
    /// from the text of the cell it modifies.
    /// </summary>
    public interface IWizard
    {
        void Show(IntPtr owner);
        void SetDefaults(string cellText);
    }

    /// <summary>
    /// Base form of the formula wizards: holds the cell text being modified (strCmd) and the
    /// formula built by OK (strProcedure), writes it into the active cell, and lets the user pick
    /// a range on the sheet to fill a text box.
    /// </summary>
    [ComVisible(false)]
    public class Wizard : Form, IWizard
    {
        protected string strCmd = "";
        protected string strProcedure = "";
        protected TextBox activeMaskedTextBox;

        private readonly Win32.FormHook formHook;
        private SelectRangeCallBack selectRangeCallBack;

        private class OwnerWindow : IWin32Window
        {
            public OwnerWindow(IntPtr handle) { Handle = handle; }
            public IntPtr Handle { get; private set; }
        }

        public Wizard()
        {
            formHook = new Win32.FormHook(this);
        }

        /// <summary>Shows the wizard modally over the host's window.</summary>
        public void Show(IntPtr owner)
        {
            ShowDialog(owner == IntPtr.Zero ? null : new OwnerWindow(owner));
        }

        /// <summary>The text of the cell whose formula the wizard modifies.</summary>
        public void SetDefaults(string cellText)
        {
            strCmd = cellText ?? "";
        }

        /// <summary>Writes the built formula into the active cell.</summary>
        protected void WriteProcedure()
        {
            ExcelIA.WriteActiveCell(strProcedure);
        }

        /// <summary>Drops a range selection still pending when the wizard ends.</summary>
        protected void CleanBarsDlg()
        {
            selectRangeCallBack = null;
            activeMaskedTextBox = null;
        }

        /// <summary>
        /// Quotes a value for the formula, as the wizards read it back: the "all" text becomes
        /// "SELECTION_ALL", a cell address stays as it is, any other value becomes one quoted text
        /// whatever quotes it held.
        /// </summary>
        protected void QuotMe(ref string value)
        {
            if (value == Texts.strAll)
                value = "\"SELECTION_ALL\"";
            else if (!Regex.IsMatch(value, @"^\$?[A-Za-z]{1,3}\$?[0-9]+$"))
                value = "\"" + value.Replace("\"", "") + "\"";
        }

        /// <summary>Asks the host to let the user pick a range; its address fills <paramref name="target"/>.</summary>
        protected void SelectRange(string caption, TextBox target)
        {
            activeMaskedTextBox = target;
            selectRangeCallBack = new SelectRangeCallBack(this, "SelectRangeComplette");
            selectRangeCallBack.SelectRange(caption, true);
        }

        /// <summary>Called back by the host with the address of the picked range.</summary>
        public void SelectRangeComplette(string Address)
        {
            if (activeMaskedTextBox == null)
                return;
            activeMaskedTextBox.Text = Address;
            SelectRangeComplette(activeMaskedTextBox.Name, Address);
        }

        public virtual void SelectRangeComplette(string Id, string Address)
        {
        }
    }
}
