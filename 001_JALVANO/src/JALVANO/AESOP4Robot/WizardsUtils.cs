/*
 * Helpers for editing formula text built around ROS_ calls, for reading resource strings from
 * E4Robot.xll, for creating COM objects and for opening context help. ParseParams splits the
 * argument list of the first ROS_ call, BuildCmd turns a name and arguments back into a call, and
 * EmbeedCmd puts that call where the old one stood. ShowHelp reads the help folder and language
 * number from static members of JALVANO4Robot.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace JALVANO.AESOP4Robot
{
    /// <summary>
    /// Hides the class from COM clients.
    /// </summary>
    [ComVisibleAttribute(false)]

    class WizardsUtils
    {
        [DllImport("E4Robot.xll", EntryPoint = "GetStringFromRes")]
        public static extern StringBuilder GetStringFromRes([MarshalAs(UnmanagedType.BStr)]string str, [MarshalAs(UnmanagedType.BStr)]out string res);

        /// <summary>
        /// Type.GetTypeFromProgID gives null for an unregistered ProgID, so callers get null here
        /// instead of an exception.
        /// </summary>
        public static Object COMCreateObject(string sProgID)
        {
            Type objType = Type.GetTypeFromProgID(sProgID);
            if (objType != null)
                return Activator.CreateInstance(objType);

            return null;
        }

        /// <summary>
        /// Returns the text between the first underscore and the first "(": "ROS_NODE(1,2)" gives
        /// "NODE". Returns an empty string when there is no "(", or no "_" before it.
        /// </summary>
        public static string ParseCmd(string cmd)
        {
            int indexBegin = cmd.IndexOf("_") + 1;
            int indexEnd = cmd.IndexOf("(");
            if (indexBegin != 0 && indexEnd >= indexBegin)
            {
                return cmd.Substring(indexBegin, indexEnd - indexBegin);
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Element 0 is the call name and the rest are arguments; all must be strings. For example,
        /// {"ROS_A","1","2"} gives "ROS_A(1,2)" and {"ROS_A"} gives "ROS_A()". An empty list
        /// throws.
        /// </summary>
        public static string BuildCmd(ArrayList cmdArray)
        {
            string cmd = (string)cmdArray[0];
            cmd = cmd + "(";
            for (int i = 1; i < cmdArray.Count; i++)
            {
                cmd = cmd + (string)cmdArray[i];
                if (i < cmdArray.Count - 1)
                {
                    cmd = cmd + ",";
                }
            }
            cmd = cmd + ")";
            return cmd;
        }

        /// <summary>
        /// Replaces the first "ROS_...)" call in basecmd with cmd: "=SUM(ROS_A(1))" becomes "SUM("
        /// + cmd + ")" and "=1+ROS_A(1)" becomes "1+" + cmd. An empty basecmd yields cmd alone.
        /// </summary>
        public static string EmbeedCmd(string basecmd, string cmd)
        {
            if (basecmd.Length > 0)
            {
                // The leading "=" is dropped; WriteActiveCell puts it back.
                basecmd = basecmd.Remove(0, 1);
                // basecmd must contain "ROS_" followed later by ")", or the IndexOf or Remove
                // calls throw.
                int indexBegin = basecmd.IndexOf("ROS_");
                int indexEnd = basecmd.IndexOf(")", indexBegin);
                basecmd = basecmd.Remove(indexBegin, indexEnd - indexBegin + 1);
                // The text before the call is kept, also when the call ends the formula.
                if (basecmd.Length >= indexBegin)
                    basecmd = basecmd.Insert(indexBegin, cmd);
                else
                    basecmd = cmd;
            }
            else
                basecmd = cmd;
            return basecmd;
        }

        /// <summary>
        /// Splits the arguments of the first ROS_ call at commas outside double quotes. Each
        /// argument is trimmed and keeps its quotes: ROS_A( 1 , "a,b") gives 1 and "a,b".
        /// </summary>
        public static void ParseParams(string cmd, ref ArrayList outArray)
        {
            try
            {
                outArray.Clear();
                int indexBegin = cmd.IndexOf("ROS_");
                // The list ends at the first ")" after "ROS_", even if that ")" is inside a quoted
                // value.
                int indexEnd = cmd.IndexOf(")", indexBegin);
                cmd = cmd.Substring(indexBegin, indexEnd - indexBegin + 1);
                cmd = cmd.Substring(cmd.IndexOf("(") + 1, cmd.IndexOf(")") - cmd.IndexOf("(") - 1);
                string paramStr = "";
                bool inString = false;
                while (cmd.Length > 0)
                {
                    if (cmd[0].ToString() == "\"")
                    {
                        inString = !inString;
                    }
                    if (inString)
                    {
                        paramStr += cmd[0];
                    }
                    else if (cmd[0].ToString() != "," && !inString)
                    {
                        paramStr += cmd[0];
                    }
                    else
                    {
                        // An empty argument, as in "ROS_A(1,,2)", makes Substring throw, and the
                        // catch then leaves outArray empty.
                        paramStr = paramStr.Trim();
                        if (paramStr.Substring(0, 1) == "\"" && paramStr.Substring(paramStr.Length - 1, 1) == "\"")
                        {

                        }
                        outArray.Add(paramStr);
                        paramStr = "";
                    }
                    cmd = cmd.Substring(1);
                }
                paramStr = paramStr.Trim();
                // Empty parentheses give no arguments.
                if (paramStr.Length > 0)
                {
                    if (paramStr.Substring(0, 1) == "\"" && paramStr.Substring(paramStr.Length - 1, 1) == "\"")
                    {

                    }
                    outArray.Add(paramStr);
                }
            }
            catch (Exception)
            {
                // On any error, such as text with no "ROS_", the caller gets an empty list, not a
                // partial one.
                outArray.Clear();
            }
        }
        public static string GetString(string str)
        {
            string res;
            // The returned StringBuilder is not used; the text comes back through the BStr out
            // parameter.
            GetStringFromRes(str, out res);
            return res.ToString();
        }

        public static void ShowHelp(int handle, uint help)
        {
            // Pads the language number to three digits, so 7 gives "007", 42 gives "042" and 123
            // stays "123".
            string lanNo;
            if (JALVANO4Robot.JalvanoLanguage >= 100)
            {
                lanNo = "" + JALVANO4Robot.JalvanoLanguage;
            }
            else if (JALVANO4Robot.JalvanoLanguage < 10)
            {
                lanNo = "00" + JALVANO4Robot.JalvanoLanguage;
            }
            else
            {
                lanNo = "0" + JALVANO4Robot.JalvanoLanguage;
            }
            String filename = JALVANO4Robot.JalvanoHelpPath + @"\es4r_" + lanNo + ".chm";
            // Opens the topic with id help in es4r_NNN.chm in the help folder, using handle as the
            // owner window.
            HelpInterop.HHInterop.HtmlHelp_HelpContext(handle, filename, help);
        }
    }
}
