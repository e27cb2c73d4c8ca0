// Stand-in for the HTML help viewer wrapper (HelpInterop): it shows no help, only says which
// file and topic were asked for, and keeps the requests.
using System;
using System.Collections.Generic;

namespace HelpInterop
{
    public static class HHInterop
    {
        public static List<string> Requests { get; } = new List<string>();

        private static int Show(string request)
        {
            Requests.Add(request);
            Console.WriteLine("help viewer: " + request);
            return 0;
        }

        public static int HtmlHelp_DisplayIndex(int hwnd, string file, string keyword)
        {
            return Show("index of " + file);
        }

        public static int HtmlHelp_HelpContext(int hwnd, string file, uint topic)
        {
            return Show("topic " + topic + " of " + file);
        }
    }
}
