// Stand-in for the spreadsheet program's add-in manager, as a start program: it loads the add-in
// (E4Robot.dll beside it), initializes it with a workbook read from a text file, hands itself in
// as "JALVANO", sends what a host sends at start, then the COMMAND named on the command line, and
// prints the cells and what it was asked to show. Message boxes of the add-in are printed and
// acknowledged with OK.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ECoreLib;
using Microsoft.Office.Interop.Excel;

namespace AddinHost
{
    public class AddinManager
    {
        static AddinManager()
        {
            // As a plug-in host does, the add-in's own assemblies are found beside it.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(Folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
        }

        public AddinManager(string workbookPath)
        {
            Excel = new Microsoft.Office.Interop.Excel.Application();
            if (workbookPath != null)
                Excel.Open(Workbook.FromText(Excel, workbookPath));
            Host = new JalvanoHost(Excel);
            if (Excel.ActiveWorkbook != null)
                Host.OwnBooks.Add(Excel.ActiveWorkbook);
            Type type = Assembly.LoadFrom(Path.Combine(Folder, "E4Robot.dll")).GetType("JALVANO.AESOP4Robot.JALVANO4Robot", true);
            Addin = Activator.CreateInstance(type);
        }

        public static string Folder { get { return Path.GetDirectoryName(new Uri(typeof(AddinManager).Assembly.CodeBase).LocalPath); } }

        public Microsoft.Office.Interop.Excel.Application Excel { get; }
        public JalvanoHost Host { get; }
        public object Addin { get; }

        public object Call(string method, params object[] args)
        {
            return Addin.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, Addin, args);
        }

        /// <summary>Sends a keyword with its values in a stream; returns the reply stream, or null.</summary>
        public ECStreamClass Send(string keyword, params object[] values)
        {
            var input = new ECStreamClass();
            input.WriteText(keyword);
            foreach (object value in values)
            {
                if (value is string s) input.WriteText(s);
                else if (value is int i) input.WriteLong(i);
                else input.WriteDouble(Convert.ToDouble(value));
            }
            return (ECStreamClass)Call("Command", input);
        }

        /// <summary>What a host sends when it starts the add-in; the protection system refuses.</summary>
        public void Start(int language)
        {
            Call("Initialize", Excel);
            Call("Interface", "JALVANO", Host);
            Send("ID");
            Send("NAME");
            string bin = Folder;
            Send("PATHS", bin, Path.Combine(bin, "lib"), Path.Combine(bin, "cfg"), Path.Combine(bin, "res"),
                Path.Combine(bin, "help"), Path.Combine(bin, "data"), Path.Combine(bin, "prot"), Path.Combine(bin, "help"), Path.Combine(bin, "prot"));
            Send("HWND", 0);
            Send("LANGUAGE", language);
            // A protection system that finds no licence: blocks that fail the check, a failed result.
            Send("VERIFY", 1.0, 2.0, 3.0, 4.0, 1.0, 2.0, 3.0, 4.0);
            Send("PROTSET", 0, 0, 1, 0);
            Send("MODULE_LOAD");
            Send("MODULE_LOADED");
        }

        /// <summary>Prints each message box the add-in shows, and answers it with OK.</summary>
        public static void AcknowledgeMessageBoxes()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    // Mono's message box keeps its text in a field of its own.
                    object text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box);
                    Console.WriteLine("message box: " + box.Text + ": " + text);
                    box.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
        }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: AddinHost <workbook.txt> <COMMAND> [language]");
                return 2;
            }
            AcknowledgeMessageBoxes();
            var manager = new AddinManager(args[0]);
            manager.Start(args.Length > 2 ? int.Parse(args[2]) : 1);
            ECStreamClass reply = manager.Send("COMMAND", args[1]);
            Console.WriteLine("COMMAND " + args[1] + ": " + (reply == null ? "no reply" : "done"));
            foreach (Range cell in ((Worksheet)manager.Excel.ActiveSheet).Cells)
                Console.WriteLine(cell.Address.Replace("$", "") + "\t" + cell.Formula);
            manager.Call("UnInitialize");
            return 0;
        }
    }
}
