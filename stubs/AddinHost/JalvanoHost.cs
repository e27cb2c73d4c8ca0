// Stand-in for the host object that the add-in manager hands to its add-ins as "JALVANO": it
// knows which workbooks are its own, shows notices and the about box (by printing them), and lets
// the user pick a range (plainly: the active cell) for a callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace AddinHost
{
    [ComVisible(true)]
    public class JalvanoHost
    {
        private readonly _Application application;

        public JalvanoHost(_Application application) { this.application = application; }

        public HashSet<object> OwnBooks { get; } = new HashSet<object>();
        public List<string> Shown { get; } = new List<string>();

        private void Show(string text)
        {
            Shown.Add(text);
            Console.WriteLine("host shows: " + text);
        }

        public bool IsJALVANOBook(object workbook) { return OwnBooks.Contains(workbook); }

        public bool IsJALVANOSheetProtected() { return ((Worksheet)application.ActiveSheet).ProtectContents; }

        public void ShowTTInfo(string text, int seconds, bool modal) { Show("info \"" + text + "\""); }

        public void About(string program, string bitmap, string line1, string line2, string licence)
        {
            Show("about \"" + program + "\" image " + bitmap + (licence.Length > 0 ? " \"" + licence + "\"" : ""));
        }

        /// <summary>The user picks a range: here the active cell, whose address goes back to the callback's method.</summary>
        public void SelectRange(string caption, string method, object callback, bool useActiveCell)
        {
            string address = application.ActiveCell.Address;
            Show("select range \"" + caption + "\": " + address);
            callback.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, callback, new object[] { address });
        }
    }
}
