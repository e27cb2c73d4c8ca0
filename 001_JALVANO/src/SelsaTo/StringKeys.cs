/*
 * Gives the key names as shared string constants, so all callers spell each key the same way.
 * Because they are const, each value is copied into calling assemblies when they compile, so code
 * that uses a changed value must be rebuilt. ComVisible(false) hides the class from COM.
 */
namespace SelsaTo
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StringKeys
    {
        public const string KEY_ID = "ID";
        public const string KEY_NAME = "NAME";
        public const string KEY_DLL = "DLL";
        /// <summary>
        /// "PATHS" is a separate key from the "PATH" value of KEY_PATH_BIN.
        /// </summary>
        public const string KEY_PATHS = "PATHS";
        public const string KEY_XLL = "XLL";
        /// <summary>
        /// The value is "PATH", not "PATH_BIN", so lookups with this constant use "PATH".
        /// </summary>
        public const string KEY_PATH_BIN = "PATH";
        public const string KEY_PATH_LIB = "PATH_LIB";
        public const string KEY_PATH_CFG = "PATH_CFG";
        public const string KEY_PATH_RES = "PATH_RES";
        public const string KEY_PATH_HELP = "PATH_HELP";
        public const string KEY_PATH_DATA = "PATH_DATA";
        public const string KEY_LANGUAGE = "LANGUAGE";
        public const string KEY_VERIFY = "VERIFY";
        public const string KEY_ADMIN = "ADMIN";
        public const string KEY_REFCONTEXT = "REFCONTEXT";
        public const string KEY_CONTEXT = "CONTEXT";
        public const string KEY_PROTID = "PROTID";
        public const string KEY_PROTSET = "PROTSET";
        public const string KEY_HWND = "HWND";
        public const string KEY_VERSION = "VERSION";
        public const string KEY_COMMAND = "COMMAND";
        public const string KEY_TEXT = "TEXT";
        public const string KEY_CAPTION = "CAPTION";
        public const string KEY_PROC_VOID = "PROC_VOID";
        public const string KEY_PROC_ADDIN = "PROC_ADDIN";
        public const string KEY_FILEOPEN = "FILEOPEN";
        public const string KEY_SHEET_INIT = "SHEET_INIT";
        public const string KEY_SHEET_UNINIT = "SHEET_UNINIT";
        public const string KEY_MODULE_LOAD = "MODULE_LOAD";
        /// <summary>
        /// MODULE_LOAD and MODULE_LOADED are two separate keys.
        /// </summary>
        public const string KEY_MODULE_LOADED = "MODULE_LOADED";
        public const string KEY_INFO_LICENCE = "INFO_LICENCE";
        public const string KEY_EVENT_REGCHANGED = "EVENT_REGCHANGED";
        public const string KEY_MULTILANGUAGES = "MULTILANGUAGES";
    }
}
