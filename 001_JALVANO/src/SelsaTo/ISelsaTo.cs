namespace SelsaTo
{
    /// <summary>
    /// The contract between the host add-in manager and an add-in: the manager initializes the
    /// add-in with the spreadsheet application, hands it its interfaces, asks which commands it
    /// serves and sends it command streams.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface ISelsaTo
    {
        int Initialize(object Interface);
        void UnInitialize();
        bool Serve(string Command);
        object Command(object Input);
        object Exports();
        void Interface(string Id, object Interface);
        object Automation(string Id, string WorkbookName);
        object Automation(string Id);
    }

    /// <summary>
    /// One key per keyword of <see cref="StringKeys"/>; LKEY_NONE, below zero, is an unknown keyword.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum Keys
    {
        LKEY_NONE = -1,
        LKEY_ID,
        LKEY_NAME,
        LKEY_DLL,
        LKEY_PATHS,
        LKEY_XLL,
        LKEY_PATH_BIN,
        LKEY_PATH_LIB,
        LKEY_PATH_CFG,
        LKEY_PATH_RES,
        LKEY_PATH_HELP,
        LKEY_PATH_DATA,
        LKEY_LANGUAGE,
        LKEY_VERIFY,
        LKEY_ADMIN,
        LKEY_REFCONTEXT,
        LKEY_CONTEXT,
        LKEY_PROTID,
        LKEY_PROTSET,
        LKEY_HWND,
        LKEY_VERSION,
        LKEY_COMMAND,
        LKEY_TEXT,
        LKEY_CAPTION,
        LKEY_PROC_VOID,
        LKEY_PROC_ADDIN,
        LKEY_FILEOPEN,
        LKEY_SHEET_INIT,
        LKEY_SHEET_UNINIT,
        LKEY_MODULE_LOAD,
        LKEY_MODULE_LOADED,
        LKEY_INFO_LICENCE,
        LKEY_EVENT_REGCHANGED,
        LKEY_MULTILANGUAGES,
    }
}
