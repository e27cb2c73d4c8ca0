// Stand-in for the extension framework's engine: creates an extension and takes it through its
// lifecycle, showing the controls of its layout in a REXExtensionForm with OK and Cancel.
using System;
using System.Windows.Forms;
using Autodesk.REX.Common;

namespace REX.Common
{
    public static class REXFramework
    {
        /// <summary>Creates the extension of the given class, as the framework does for the host's command.</summary>
        public static REXExtension Create(Type extensionType, REXApplication application)
        {
            return (REXExtension)Activator.CreateInstance(extensionType, application);
        }

        /// <summary>
        /// Initialize, create, create dialogs and layout, set dialogs, show the dialog; on OK set data,
        /// can-run, run and show results; then close. <paramref name="showDialog"/> shows the window
        /// (modally by default). Returns whether the extension ran.
        /// </summary>
        public static bool Run(REXExtension extension, Func<REXExtensionForm, DialogResult> showDialog = null)
        {
            bool ran = false;
            try
            {
                if (!extension.OnInitialize() || extension.IsClosed)
                    return false;
                extension.OnCreate();
                extension.OnCreateDialogs();
                extension.OnCreateLayout();
                extension.OnSetDialogs();
                if (extension.IsClosed)
                    return false;

                DialogResult result;
                using (var form = new REXExtensionForm(extension))
                {
                    extension.Window = form;
                    result = showDialog != null ? showDialog(form) : form.ShowDialog();
                    extension.Window = null;
                }
                if (result != DialogResult.OK || extension.IsClosed)
                    return false;

                extension.OnSetData();
                if (!extension.OnCanRun())
                    return false;
                extension.OnRun();
                ran = !extension.IsClosed;
                if (ran)
                    extension.OnShowResults();
                return ran;
            }
            finally
            {
                extension.Close();
            }
        }
    }
}
