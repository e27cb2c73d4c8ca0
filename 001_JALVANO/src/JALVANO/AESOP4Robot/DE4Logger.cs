namespace JALVANO.AESOP4Robot
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using JALVANO.AESOP4Robot.Resources.Strings;

    /// <summary>
    /// Collects the add-in's messages during a load or a calculation and shows them together.
    /// </summary>
    [ComVisible(false)]
    public class DE4Logger : IDisposable
    {
        private readonly List<string> messages = new List<string>();

        public void ClearAll()
        {
            messages.Clear();
        }

        /// <summary>Shows the collected messages in one box, when there are any.</summary>
        public void DisplayMessages()
        {
            if (messages.Count > 0)
                MessageBox.Show(string.Join(Environment.NewLine, messages.ToArray()), Texts.strInformation);
        }

        public void Dispose()
        {
            messages.Clear();
        }
    }
}
