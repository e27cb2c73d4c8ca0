/*
 * Implements an Excel add-in entry object that a host drives through the SelsaTo.ISelsaTo
 * interface. The host calls Initialize with the Excel application and Interface to hand over its
 * EDB and JALVANO objects. After that it sends Command calls carrying an ECStream whose first text
 * item is a keyword: RecognizeCommand maps the keyword to a key, and the private Command reads any
 * further arguments from the stream and writes replies to an ECStreamClass. Paths, licence data,
 * language, protection flags and the main window handle are kept in m_Data and a few static
 * fields, which the menu actions in AddinCommand later read. Protection results from PROTSET feed
 * native calls into the xll and the demo notices in DoProtMsgs, and UnInitialize releases the COM
 * references.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Reflection;

using System.Diagnostics;

using Excel = Microsoft.Office.Interop.Excel;

using ECoreLib;
using JALVANO.AESOP4Robot;
using JALVANO.AESOP4Robot.Resources.Strings;
using Strings = JALVANO.AESOP4Robot.Resources.Strings;
using JALVANO.AESOP4Robot.Resources.Dialogs;

using System.Text.RegularExpressions;
using Autodesk.Common;

using HelpInterop;

#endregion

namespace JALVANO.AESOP4Robot
{
	//********************************************************************************
	#region Constants
	#endregion

	#region JALVANO Addin Implementation
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("DDAF4252-C381-4909-B931-4A922D52C128")]
	public class JALVANO4Robot : SelsaTo.ISelsaTo
	{
	    /// <summary>
	    /// The ID, name, DLL and XLL strings are written back verbatim by the matching query
	    /// commands. ADDIN_VERSION is appended to the program name in the About box, and
	    /// ADDIN_MULTI_LANG is the reply to MULTILANGUAGES.
	    /// </summary>
	    private const string			ADDIN_ID         = "E4Robot";
	    private const string			ADDIN_NAME       = "E4Robot";
	    private const string			ADDIN_VERSION    = "2009.0";
	    private const string			ADDIN_DLL        = "E4Robot.dll";
	    private const string			ADDIN_XLL        = "E4Robot.xll";
	    private const string			ADDIN_RESOURCEDLL= "%03dE4Robot.dll";
	    private const System.Int32		ADDIN_MULTI_LANG = 1;
	    #region Properties

	    /// <summary>
	    /// The logger is static, so every instance shares it. It is cleared before MODULE_LOAD and
	    /// before a worksheet calculation, and it is disposed and replaced on each LANGUAGE
	    /// command.
	    /// </summary>
	    public  static DE4Logger			m_e4logger;
	    
	    /// <summary>
	    /// Mirrors m_Data.Language for static readers. The help index file name and the DSelect
	    /// dialog language both come from this value.
	    /// </summary>
	    public  static  System.Int64	JalvanoLanguage ;
        /// <summary>
        /// Set only by the PATHS command, from m_Data.ROCHelpPath. It stays null until PATHS has
        /// run.
        /// </summary>
        public  static  System.String	JalvanoHelpPath ;

        /// <summary>
        /// Set to 999 or 666 by PROTSET and read by DoProtMsgs and the About box. Before PROTSET
        /// both values are 0, so no demo notice is shown.
        /// </summary>
        public static int dialogNumber;
        public static int dialogNumberRos;

        /// <summary>
        /// These statics sit behind the Excel and JALVANO properties at the bottom of the class.
        /// Inside this class the bare names Excel and JALVANO resolve to those properties, not to
        /// the namespace alias.
        /// </summary>
        private static Excel._Application	m_ExcelApplication;
	    private JALVANO4RobotData				m_Data;
	    private static System.Object		m_JALVANO;
	    private static System.Object		m_EDB;
	    private Autodesk.Common.DSelect		m_DSelect;
	    
	 
	    /// <summary>
	    /// Native entry points exported by the same xll that ADDIN_XLL names. PROTSET calls
	    /// GetLanguageInfo and SetJalvanoHandler, and LANGUAGE calls RefreshLanguage.
	    /// </summary>
	    [DllImport("E4Robot.xll")]
	    public  static extern void GetLanguageInfo(System.Int32 i,
		    System.Int32 j);

	    [DllImport("E4Robot.xll")]
	    public  static extern void RefreshLanguage(System.Int64 i);

	    [DllImport("E4Robot.xll")]
        public static extern void SetJalvanoHandler([MarshalAs(UnmanagedType.IDispatch)]object o);
	    #endregion
     
	    //**********************************
	    #region Class JALVANO4Robot Publics
	    public JALVANO4Robot()
	    {
		    // Only the logger and m_Data are created here. The Excel reference is assigned later
		    // by Initialize, and the host objects are assigned by Interface.
		    m_Data				= new JALVANO4RobotData();
		    m_ExcelApplication	= null;
            m_e4logger = new DE4Logger();
	    }

	    ~JALVANO4Robot()
	    {
            // The finalizer drops the static references but does not release them. Releasing them
            // is done only in UnInitialize.
            m_ExcelApplication =	null ;
    
            m_JALVANO	=	null ;
		    m_EDB	=	null ;
	    }

	    /// <summary>
	    /// Releases the host references. After this call the static Excel and JALVANO properties
	    /// return null until Initialize and Interface set them again.
	    /// </summary>
	    public void UnInitialize()
	    {
            // Each of these three is released once, when it is a COM object, and then nulled.
            ReleaseComObject(m_ExcelApplication);
            ReleaseComObject(m_JALVANO);
            ReleaseComObject(m_EDB);

            m_JALVANO	=	null ;
		    m_EDB	=	null ;
            
            m_ExcelApplication	= null;
	    }

	    /// <summary>
	    /// Returns 1 on success. It returns 0 when Interface is not an Excel application or when
	    /// creating the DSelect dialog throws.
	    /// </summary>
	    public Int32 Initialize(System.Object Interface)
	    {
		    // If the cast fails, Interface is not an Excel application, and 0 is returned before
		    // any other setup runs.
		    try
		    {
			    // set reference to Excel
			    m_ExcelApplication = (Excel._Application)Interface;
            }
		    catch (Exception)
            {	
	            return 0;
            }
            
   
            try
            {
                // A culture failure here is not rethrown, so initialization carries on.
                Autodesk.Common.AResourcesControlCultureManager.Get(m_Data.Language);
            }
            catch (Exception)
            {
            }
	        // m_DSelect is used later by INSERT_ROBOT_FORMULA and by the LANGUAGE command, so
	        // those depend on this step having run. JalvanoLanguage is synced here from
	        // m_Data.Language.
	        try 
            {
                // Prepare the DSelect dialog
                m_DSelect = new Autodesk.Common.DSelect();
                if(null != m_DSelect)
                {
                    m_DSelect.Language = (int)m_Data.Language;
                    JalvanoLanguage = m_Data.Language;
                }
                else
                {
                    MessageBox.Show("Cannot create DSelect dialog",Strings.Texts.BarJALVANOForROBOT);
                }
            }
	        catch (Exception)
	        {
                return 0;
            }

	        return 1;

	    }

	    private void Ev_SheetSelectionChange(System.Object Sh, Excel.Range Target)
	    {
	        throw new System.Exception("The method or operation is not implemented.");
	    }
	    #endregion

	    //**********************************
	    #region Addin Interface

	    public bool Serve(string Command)
	    {
		    // Reports whether a command name belongs to this add-in. The accepted names are the
		    // nine listed in AddinServe.
		    return AddinServe(Command);
	    }

	    /// <summary>
	    /// Returns null when Input is not an ECStream or when the dispatched command reports
	    /// failure. Otherwise it returns the output stream, which is empty for commands that write
	    /// nothing.
	    /// </summary>
	    public System.Object Command(System.Object Input)
	    {
		    ECStream CommandInput = null ;
		    ECStreamClass CommandOutput = new ECStreamClass() ;

            try
            {
                CommandInput = (ECStream)Input;
            }
		    catch
            {
                return null;
            }
		    if(null != CommandInput)
            {
                // Rewind streams
                CommandInput.set_Seek(EC_STREAM_TYPE.EC_STREAM_READWRITE, 0);
                CommandInput.set_Seek(EC_STREAM_TYPE.EC_STREAM_READ, 0);
   			    CommandInput.set_Seek(EC_STREAM_TYPE.EC_STREAM_WRITE, 0);

   		        // The first text item selects the command, and the private Command overload reads
   		        // any arguments that follow it from the same stream.
   		        String Keyword = CommandInput.ReadText();
                if (!Command(RecognizeCommand(Keyword), 
                    ref CommandInput, ref CommandOutput))
                    return null;
            }
            else
            {
                return null;
            }

            return CommandOutput;
	    }

	    public System.Object Exports()
	    {
            // No exports are offered, so the host always receives null.
            return null;
	    }

	    public void Interface(String Id, System.Object Interface)
	    {
            // Only the Ids "EDB" and "JALVANO" are stored, and any other Id is ignored. A second
            // call with the same Id replaces the earlier reference without releasing it.
            if (Id == "EDB")
                m_EDB	= Interface;
            else if (Id == "JALVANO")
                m_JALVANO = Interface;
	    }

	    // Automation
	    public System.Object Automation(String Id, String WorkbookName)
	    {
		    // Both Automation overloads return null for every Id, including "GUEST".
		    if (Id == "GUEST")
		    {
		    }
		    return null;
	    }

	    public System.Object Automation(String Id)
	    {
            if (Id == "GUEST")
            {
            }
		    return null;
	    }
	    #endregion

        /// <summary>
        /// Exact, case-sensitive match. "PATH" maps to the bin path key, and any unlisted keyword
        /// gives LKEY_NONE.
        /// </summary>
        private SelsaTo.Keys RecognizeCommand(String Key)
        {
            if (Key == "ID")
                return SelsaTo.Keys.LKEY_ID;
		    if (Key == "NAME")
			    return SelsaTo.Keys.LKEY_NAME;
		    if (Key == "DLL")
			    return SelsaTo.Keys.LKEY_DLL;
		    if (Key == "XLL")
			    return SelsaTo.Keys.LKEY_XLL;
		    if (Key == "PATHS")
			    return SelsaTo.Keys.LKEY_PATHS;
		    if (Key == "PATH")
			    return SelsaTo.Keys.LKEY_PATH_BIN;
		    if (Key == "PATH_LIB")
			    return SelsaTo.Keys.LKEY_PATH_LIB;
		    if (Key == "PATH_CFG")
			    return SelsaTo.Keys.LKEY_PATH_CFG;
		    if (Key == "PATH_RES")
			    return SelsaTo.Keys.LKEY_PATH_RES;
		    if (Key == "PATH_HELP")
			    return SelsaTo.Keys.LKEY_PATH_HELP;
		    if (Key == "PATH_DATA")
			    return SelsaTo.Keys.LKEY_PATH_DATA;
		    if (Key == "LANGUAGE")
			    return SelsaTo.Keys.LKEY_LANGUAGE;
		    if (Key == "VERIFY")
			    return SelsaTo.Keys.LKEY_VERIFY;
		    if (Key == "ADMIN")
			    return SelsaTo.Keys.LKEY_ADMIN;
		    if (Key == "REFCONTEXT")
			    return SelsaTo.Keys.LKEY_REFCONTEXT;
		    if (Key == "CONTEXT")
			    return SelsaTo.Keys.LKEY_CONTEXT;
		    if (Key == "PROTID")
			    return SelsaTo.Keys.LKEY_PROTID;
		    if (Key == "PROTSET")
			    return SelsaTo.Keys.LKEY_PROTSET;
		    if (Key == "HWND")
			    return SelsaTo.Keys.LKEY_HWND;
		    if (Key == "VERSION")
			    return SelsaTo.Keys.LKEY_VERSION;
		    if (Key == "COMMAND")
			    return SelsaTo.Keys.LKEY_COMMAND;
		    if (Key == "TEXT")
			    return SelsaTo.Keys.LKEY_TEXT;
		    if (Key == "CAPTION")
			    return SelsaTo.Keys.LKEY_CAPTION;
		    if (Key == "PROC_VOID")
			    return SelsaTo.Keys.LKEY_PROC_VOID;
		    if (Key == "PROC_ADDIN")
			    return SelsaTo.Keys.LKEY_PROC_ADDIN;
		    if (Key == "FILEOPEN")
			    return SelsaTo.Keys.LKEY_FILEOPEN;
		    if (Key == "SHEET_INIT")
			    return SelsaTo.Keys.LKEY_SHEET_INIT;
		    if (Key == "SHEET_UNINIT")
			    return SelsaTo.Keys.LKEY_SHEET_UNINIT;
		    if (Key == "MODULE_LOAD")
			    return SelsaTo.Keys.LKEY_MODULE_LOAD;
		    if (Key == "MODULE_LOADED")
			    return SelsaTo.Keys.LKEY_MODULE_LOADED;
		    if (Key == "INFO_LICENCE")
			    return SelsaTo.Keys.LKEY_INFO_LICENCE;
		    if (Key == "EVENT_REGCHANGED")
			    return SelsaTo.Keys.LKEY_EVENT_REGCHANGED;
		    if (Key == "MULTILANGUAGES")
			    return SelsaTo.Keys.LKEY_MULTILANGUAGES;
		    return SelsaTo.Keys.LKEY_NONE;
        }

        /// <summary>
        /// CheckDomain
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        private bool CheckDomain(
			double[] l)
		{
			// Multiplies only the first three values, so the fourth is ignored. For {0.5, 4, 2, x}
			// the product is 4, which lies outside [-1, 1], so the result is true. For {0.5, 1, 1,
			// x} the product is 0.5, so the result is false. A product of exactly 1 or -1 counts
			// as inside.
			double	dbTmp	=	1.0;
			
			for (int i = 0; i < 3; i++)
				dbTmp = dbTmp * l[i];

			if (dbTmp > 1.0 || dbTmp < -1.0)
	            return true;
		    return false;
		}

        /// <summary>
        /// Command
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Input"></param>
        /// <param name="Output"></param>
        /// <returns></returns>
        private bool Command(SelsaTo.Keys Key,
		    ref ECStream Input,
		    ref ECStreamClass Output)
		{
			// A key below zero returns false, and the public Command then returns null. A key that
			// has no case below falls through to true with empty output.
			if (Key < 0)
				return false;

			switch (Key)
			{
				case SelsaTo.Keys.LKEY_VERSION:
					return (true);

				case SelsaTo.Keys.LKEY_ID:
					Output.WriteText(ADDIN_ID);
					return (true);

				case SelsaTo.Keys.LKEY_NAME:
					Output.WriteText(ADDIN_NAME);
					return (true);

				case SelsaTo.Keys.LKEY_DLL:
					Output.WriteText(ADDIN_DLL);
					return (true);

				case SelsaTo.Keys.LKEY_XLL:
					Output.WriteText(ADDIN_XLL);
					return (true);

				case SelsaTo.Keys.LKEY_MULTILANGUAGES:
					Output.WriteLong(ADDIN_MULTI_LANG);
					return (true);

				case SelsaTo.Keys.LKEY_MODULE_LOAD:
				{
					m_e4logger.ClearAll();

					// Excel here is the static property, so Initialize must have stored the
					// application first. With no active workbook the command ends without any
					// checks.
					Excel._Workbook ActiveWorkBook = Excel.ActiveWorkbook ;
					if(null == ActiveWorkBook)
                    {
                        return true;
                    }

                    // JALVANO is the static property, so the host object must have been passed
                    // through Interface with Id "JALVANO" before MODULE_LOAD.
                    object[] ap1 = { ActiveWorkBook };
					// Both results are unboxed as bool, so the JALVANO methods must return booleans.
					// The demo messages are shown only for an JALVANO workbook whose sheet is not
					// protected.
					Object Res1	=	JALVANO.GetType().InvokeMember("IsJALVANOBook",
							BindingFlags.InvokeMethod, null, JALVANO, ap1);

					Object Res2 =JALVANO.GetType().InvokeMember("IsJALVANOSheetProtected",
							BindingFlags.InvokeMethod, null, JALVANO, new object[] { });

                    // ap1 holds the same wrapper as ActiveWorkBook, so it is released once.
                    ReleaseComObject(ActiveWorkBook);

                    if(((bool)(Res1) == true) && ((bool)(Res2) == false))
						DoProtMsgs();
				}
				return (true);

				case SelsaTo.Keys.LKEY_MODULE_LOADED:
				{
					// Display messages
					m_e4logger.DisplayMessages();
				}
				return (true);

				case SelsaTo.Keys.LKEY_SHEET_INIT:
					return (true);

				case SelsaTo.Keys.LKEY_SHEET_UNINIT:
					return (true);

				case SelsaTo.Keys.LKEY_EVENT_REGCHANGED:
					return (true);

				case SelsaTo.Keys.LKEY_INFO_LICENCE:
				{
					// Five fixed texts are read first, and then extra user names are read from the
					// same stream.
					m_Data.InfoLicence = Input.ReadText();
					m_Data.InfoUser = Input.ReadText();
					m_Data.InfoUserNo = Input.ReadText();
					m_Data.InfoKey = Input.ReadText();
					m_Data.InfoVersion = Input.ReadText();
					// The write-side size is the total item count. With Count 8 the loop runs for
					// idx 4 and 5, reading two names, which are joined as "A; B". With Count 5 or
					// less no names are read.
					Int64 Count = Input.Size(EC_STREAM_TYPE.EC_STREAM_WRITE);
					if (Count > 5)
					{
						for (int idx = 4; idx < Count - 2; idx++)
						{
							String User = Input.ReadText();
							m_Data.InfoUsers += m_Data.InfoUsers == "" ? User : "; " + User;
						}
					}
				}
				return (true);

				case SelsaTo.Keys.LKEY_PATHS:
				{
					// The six fixed paths are always read in this order, so the host must send at
					// least six text items.
					m_Data.BinPath = Input.ReadText();
					m_Data.LibPath = Input.ReadText();
					m_Data.CfgPath = Input.ReadText();
					m_Data.ResPath = Input.ReadText();
					m_Data.HelpPath = Input.ReadText();
					m_Data.DataPath = Input.ReadText();
					
					// The optional trailing paths are read only when the stream holds more items
					// than the six fixed paths. They must keep this order: ProtPath at more than 7
					// items, ROCHelpPath at more than 8, and JALVANOProtPath at more than 9.
					long lSize = Input.Size(EC_STREAM_TYPE.EC_STREAM_WRITE);
					if (lSize > 7)
						m_Data.ProtPath = Input.ReadText();
					if (lSize > 8 )
						m_Data.ROCHelpPath = Input.ReadText();		
					if (lSize > 9 )
						m_Data.JALVANOProtPath = Input.ReadText();		
					
					// This is the only place that sets JalvanoHelpPath. The help index therefore
					// uses ROCHelpPath, which is only read when the stream holds more than eight
					// items.
					JalvanoHelpPath = m_Data.ROCHelpPath;
				}
				return (true);

				case SelsaTo.Keys.LKEY_PATH_BIN:
				{
					m_Data.BinPath = Input.ReadText();
				}
				return (true);

				case SelsaTo.Keys.LKEY_PATH_LIB:
				{
					m_Data.LibPath = Input.ReadText();
				}
				return (true);

				case SelsaTo.Keys.LKEY_PATH_CFG:
				{
					m_Data.CfgPath = Input.ReadText();
				}
				return (true);

				case SelsaTo.Keys.LKEY_PATH_RES:
				{
					m_Data.ResPath = Input.ReadText();
				}
				return (true);

				case SelsaTo.Keys.LKEY_PATH_HELP:
				{
					m_Data.HelpPath = Input.ReadText();
				}
				return (true);

				case SelsaTo.Keys.LKEY_PATH_DATA:
				{
					m_Data.DataPath = Input.ReadText();
				}
				return (true);

				case SelsaTo.Keys.LKEY_TEXT:
				{
					String s = Input.ReadText();
					String Addin = AddinCommandText(s);
					if(Addin == "")
					{
						if (s == "ADDIN_CAPTION")
							Addin = Strings.Texts.Name;
						else if (s.IndexOf(".xlt") > 0)
						{
						}
					}
					Output.WriteText(Addin);
				}
				return (true);

				case SelsaTo.Keys.LKEY_LANGUAGE:
				{
					// 44 is first mapped to 1, and then any value other than 33, 48 or 1 also
					// becomes 1. For example, 44 gives 1, 48 stays 48, and 7 gives 1.
					long lLang = Input.ReadLong();
					if (lLang == 44)
						lLang = 1;

					if(lLang != 33 && lLang != 48 && lLang != 1)
						lLang = 1;

					// A Language of 0 means no culture has been loaded yet, so Get is called. Any
					// later change calls ReGet instead. The culture call is skipped when the
					// language is unchanged.
					if(m_Data.Language != lLang)
					{
                        if (0 == m_Data.Language)
                        {
                            AResourcesControlCultureManager.Get(lLang);
                        }
                        else
                        {
                            AResourcesControlCultureManager.ReGet(lLang);
                        }
						m_Data.Language	= lLang;
						JalvanoLanguage = lLang;
					}

                    // These steps run even when the language did not change. The logger is always
                    // replaced and the xll is always notified.
                    if (null != m_DSelect)
                        m_DSelect.Language = (int)JalvanoLanguage;
                    if (null != m_e4logger)
                        m_e4logger.Dispose();
					m_e4logger = new DE4Logger();

					RefreshLanguage(lLang);
				}
				return (true);

				case SelsaTo.Keys.LKEY_REFCONTEXT:
				{
					int Context	= 0;
					// The optional mode is read only when the read side holds items.
					// AddinPrepareContext returns 0 for any mode, so the reply is 0 in both cases.
					if (Input.Size(EC_STREAM_TYPE.EC_STREAM_READ) > 0)
						Context = AddinPrepareContext(Input.ReadLong());
					else
						Context = AddinPrepareContext(0);
					Output.WriteLong(Context);
				}
				return (true);

				case SelsaTo.Keys.LKEY_CONTEXT:
				{
					// Writes 1 for the nine names listed in AddinCommandContext and 0 for any
					// other name.
					Output.WriteLong(AddinCommandContext(Input.ReadText()) ? 1 : 0);
				}
				return (true);

				case SelsaTo.Keys.LKEY_CAPTION:
				{
					// toolbar ribbon icon caption
					Output.WriteText("");
				}
				return (true);

				case SelsaTo.Keys.LKEY_PROTID:
				{
					// Three fixed longs are written in this order, and no input is read.
					Output.WriteLong(0); // Local type
					Output.WriteLong(4108);
					Output.WriteLong(-3501);
				}
				return (true);

				case SelsaTo.Keys.LKEY_PROTSET:
				{
					// Expects four longs: key type, education result, a result, and a trial date.
					// Both branches read the same layout.
					Int32 iKeyType =  Input.ReadLong();
                    Int32 iEduResult  = Input.ReadLong();


					if (iKeyType == 0)
					{
						Int32 iResult = Input.ReadLong();	
						if (iResult <= 0)
						{
							// Prot is only ever set to true by PROTSET, never back to false. Only
							// the VERIFY command can clear it.
							m_Data.Prot = true;
						}
						
						Int32 iTrialDate = Input.ReadLong();	
						m_Data.ROSProt = true;

					}
					else
					{
						Int32 iResult =  Input.ReadLong();	//Trial Type
						if (iResult <= 0)
						{
							m_Data.Prot = true;
						}
						Int32 iTrialDate = Input.ReadLong();	
						m_Data.ROSProt      = true;
						m_Data.ProtTrial    = true;
						m_Data.ProtEdu      = false;
						m_Data.ProtTrialDate   = iTrialDate;
    
					}
					if (iEduResult != 0)
						m_Data.ProtEdu = true;

					// The reply is three longs. The first is 0 when Prot is set and 1 otherwise.
					// The second is the trial date if ProtTrial is set, else 0. The third echoes
					// the education result.
					Int32 ReturnResult = 1;
					if (m_Data.Prot == true)
						ReturnResult = 0;
					Output.WriteLong(ReturnResult);// int tmp
					if (m_Data.ProtTrial == true)
						Output.WriteLong((int)m_Data.ProtTrialDate);// int trial days
					else
						Output.WriteLong(0);
					Output.WriteLong(iEduResult);// int tmp

                    // Each of dialogNumber and dialogNumberRos is 999 when its flag is false and
                    // 666 when it is true. The same pair is passed to the xll.
                    GetLanguageInfo((m_Data.Prot == false) ? 999 : 666, (m_Data.ROSProt == false) ? 999 : 666);
                    dialogNumber = (m_Data.Prot == false) ? 999 : 666;
                    dialogNumberRos = (m_Data.ROSProt == false) ? 999 : 666;
                    // The JALVANO object is passed to the xll after the protection state has been
                    // sent.
                    SetJalvanoHandler(m_JALVANO);                     
				}
				return (true);

				case SelsaTo.Keys.LKEY_HWND:
					// The window handle is kept as a long. Later it is cast to IntPtr to parent
					// wizards and to open help.
					m_Data.MainWindow = Input.ReadLong();
					return (true);

				case SelsaTo.Keys.LKEY_FILEOPEN:
				{
					// When at least one item is present, the path is read and a single 0 is
					// written. An empty stream gets no reply.
					Int64 Count	= Input.Size(EC_STREAM_TYPE.EC_STREAM_WRITE);
					if (Count > 0)
					{
						String Path = Input.ReadText();
						Output.WriteLong(0);
					}
				}
				return (true);

				case SelsaTo.Keys.LKEY_VERIFY:
				{
					//	JALVANO Verify authentication
					//	This command is mandatory for JALVANO !!
					double[]	d = new double [4];
					// Prot is set only when the square root of the sum of the first three values
					// equals the fourth exactly and CheckDomain passes. For {2, 3, 4, 3}, sqrt(9)
					// is 3 and the product is 24, so the check is true. The second group of four
					// works the same way and sets ProtModule.
					d[0] = Input.ReadDouble();
					d[1] = Input.ReadDouble();
					d[2] = Input.ReadDouble();
					d[3] = Input.ReadDouble();
					if (Math.Sqrt(d[0] + d[1] + d[2]) == d[3] && CheckDomain(d))
						m_Data.Prot = true;
					else
						m_Data.Prot = false;

					d[0] = Input.ReadDouble();
					d[1] = Input.ReadDouble();
					d[2] = Input.ReadDouble();
					d[3] = Input.ReadDouble();
					if (Math.Sqrt(d[0] + d[1] + d[2]) == d[3] && CheckDomain(d))
						m_Data.ProtModule = true;
					else
						m_Data.ProtModule = false;
				}
				return (true);

				case SelsaTo.Keys.LKEY_ADMIN:
				{
					// Uses the same four-value test as VERIFY, and the result is stored in
					// ProtAdmin.
					double[]	d = new double [4];
					d[0] = Input.ReadDouble();
					d[1] = Input.ReadDouble();
					d[2] = Input.ReadDouble();
					d[3] = Input.ReadDouble();
					if (Math.Sqrt(d[0] + d[1] + d[2]) == d[3] && CheckDomain(d))
						m_Data.ProtAdmin = true;
					else
						m_Data.ProtAdmin = false;
				}
				return (true);

				case SelsaTo.Keys.LKEY_PROC_VOID:
				{
					// The procedure name is read and discarded, and no reply is written.
					String command = Input.ReadText();
				}
				return (true);

				case SelsaTo.Keys.LKEY_COMMAND:
				{
					// AddinCommand returns true for any command that does not throw. An exception
					// returns false, and the public Command then returns null.
					String Command = Input.ReadText();
					try
					{
						return AddinCommand(Command);
					}
					catch(Exception)
                    {
                    }
				}
				return (false);
			}
			return (true);
		}

        /// <summary>
        /// AddinServe
        /// </summary>
        /// <param name="Command"></param>
        /// <returns></returns>
        private bool AddinServe(string Command)
        {
            // This set is the same nine names that AddinCommandContext accepts.
            if (((Command == "INSERT_ROBOT_FORMULA")
                || (Command == "MODIFY_ROBOT_FORMULA")
                || (Command == "GENERATE_VBA_PROCEDURE")
                || (Command == "CALCULATE_WORKSHEET")
                || (Command == "ESTABLISH_ROBOT_CONNECTION")
                || (Command == "E4ROBOT_HELP")
                || (Command == "E4ROBOT_HELP_ABOUT")
                || (Command == "E4ROBOT_HELP_MAIN")
                || (Command == "E4ROBOT_HELP_IDX")))
                return true;
            
            return false;
        }

		/// <summary>
		/// AddinCommandText
		/// </summary>
		/// <param name="Command"></param>
		/// <returns></returns>
		private String AddinCommandText(
			String Command)
		{
			// Returns an empty string for unknown names. The LKEY_TEXT case then substitutes
			// Strings.Texts.Name only for "ADDIN_CAPTION".
			if (Command == "E4ROBOT")
				return Strings.Texts.MenuJALVANOForROBOT;
			if (Command == "E4ROBOT_TB")
				return Strings.Texts.BarJALVANOForROBOT;
			if (Command == "INSERT_ROBOT_FORMULA")
				return Strings.Texts.MenuInsertROBOTFormula;
			if (Command == "MODIFY_ROBOT_FORMULA")
				return Strings.Texts.MenuModifyROBOTFormula;
			if (Command == "GENERATE_VBA_PROCEDURE")
				return Strings.Texts.MenuGenerateVBAProcForROBOT;
			if (Command == "ESTABLISH_ROBOT_CONNECTION")
				return Strings.Texts.MenuEstablishRobotConnection;
            if (Command == "CALCULATE_WORKSHEET")
				return Strings.Texts.MenuCalculate;
			if (Command == "E4ROBOT_HELP")
				return Strings.Texts.MenuJALVANOForROBOT;
			if (Command == "E4ROBOT_HELP_ABOUT")
				return Strings.Texts.strMenuAbout;
			if (Command == "E4ROBOT_HELP_MAIN")
				return Strings.Texts.strMenuMain;
			if (Command == "E4ROBOT_HELP_IDX")
				return Strings.Texts.strMenuIndex;
            return "";
		}

		/// <summary>
		/// AddinPrepareContext
		/// </summary>
		/// <param name="Mode"></param>
		/// <returns></returns>
		private int AddinPrepareContext(
			long Mode)
		{
            // No commands for now
			return (0);
		}

		/// <summary>
		/// AddinCommandContext
		/// </summary>
		/// <param name="Command"></param>
		/// <returns></returns>
		private bool AddinCommandContext(
			String Command)
		{
            if (Command == "INSERT_ROBOT_FORMULA")
                return true;
            if (Command == "MODIFY_ROBOT_FORMULA")
                return true;
            if (Command == "GENERATE_VBA_PROCEDURE")
                return true;
            if (Command == "ESTABLISH_ROBOT_CONNECTION")
                return true;
            if (Command == "CALCULATE_WORKSHEET")
                return true;
            if (Command == "E4ROBOT_HELP")
                return true;
            if (Command == "E4ROBOT_HELP_ABOUT")
                return true;
            if (Command == "E4ROBOT_HELP_MAIN")
                return true;
		    if (Command == "E4ROBOT_HELP_IDX")
                return true;
            return false;
		}

        /// <summary>
        /// AddinCommand
        /// </summary>
        /// <param name="Command"></param>
        /// <returns></returns>
        private bool AddinCommand(
			String Command)
		{
			// Every branch returns true. An unknown command name is ignored.
			if (Command == "GENERATE_VBA_PROCEDURE")
            {
                MessageBox.Show(Command, Strings.Texts.BarJALVANOForROBOT);
            }
			else if (Command == "INSERT_ROBOT_FORMULA")
			{
                Debug.Assert(null != 
                    AResourcesControlCultureManager.Get(),
                    "Null Tordelix.Common.AResourcesControlCultureManager.Get()");

                // Read path to the categories XML
                string resourcePath = AResourcesControlCultureManager.Get().GetCulturePath(
                    Assembly.GetExecutingAssembly(), m_Data.Language);

                m_DSelect.CfgXmlPath = resourcePath + (@"\AESOP4Robot.Categories.xml");
                m_DSelect.ParentHelpFile = m_Data.ROCHelpPath;
                // The selection string chooses the wizard. When no wizard is created for it,
                // nothing is opened.
                string selectedWizard = m_DSelect.Selection;
                IWizard wizard = WizardsFactory.CreateWizard(selectedWizard);
                if (null != wizard)
                {
                    wizard.Show(((IntPtr)(m_Data.MainWindow)));
                }
			}
			else if (Command == "MODIFY_ROBOT_FORMULA")
			{
                // The active cell's text decides whether an existing formula can be edited.
                string cellContent = ExcelIA.ReadActiveCell();
                // Is there a ROS formula in this cell ?
                Regex regexROS = new Regex("=.*ROS_.*\\)");
                // The pattern needs an '=' somewhere before "ROS_" and a ")" after it. The command
                // text runs from the first "ROS_" to the first ")" after it, inclusive.
                if (null != cellContent && regexROS.IsMatch(cellContent))
                {
                    // NB: can be BEAM or SLAB
                    int commandIndex = cellContent.IndexOf("ROS_");
                    // For "=ROS_BEAM(A1;B2)+1", commandIndex is 1 and the ")" is at 15. The length
                    // is 15 - 1 + 1 = 15, which gives "ROS_BEAM(A1;B2)".
                    int macroEndIndex = cellContent.IndexOf(")", commandIndex);
                    string fullCommand = cellContent.Substring(commandIndex, macroEndIndex - commandIndex + 1);

                    string wizardCode = WizardsUtils.ParseCmd(fullCommand);
                    IWizard wizard = WizardsFactory.CreateWizard(wizardCode);
                    // The wizard gets the whole cell text, not only the extracted command. A ROS_
                    // function without a wizard opens nothing, as in INSERT_ROBOT_FORMULA.
                    if (null != wizard)
                    {
                        wizard.SetDefaults(cellContent);
                        wizard.Show(((IntPtr)(m_Data.MainWindow)));
                    }
                }
                else
                {
                    MessageBox.Show(Strings.Texts.strNoROSFormulaDetected, Strings.Texts.BarJALVANOForROBOT);
                }
			}
			else if (Command == "CALCULATE_WORKSHEET")
			{
                ReSet();

                // When no matching process is found, an information box is shown, but the
                // calculation still runs.
                Process[] prc = Process.GetProcessesByName("Robot");
                if (prc.Length == 0)
                    MessageBox.Show(Strings.Texts.strNoRobot, Strings.Texts.strInformation);

                // Excel is the static property, so the active sheet comes from the stored
                // application.
                Excel.Worksheet Activesheet = (Excel.Worksheet)Excel.ActiveSheet;

                // Do protection message box
                DoProtMsgs();

                // Change the cursor shape
                ExcelIA.SetWaitCursor();

                //  clear logger
                m_e4logger.ClearAll();

                // Calculate
                Activesheet.EnableCalculation = false;
                // Turning EnableCalculation from false back to true makes Excel recalculate the
                // sheet. The logger was cleared beforehand, so only messages from this calculation
                // are displayed afterwards.
                Activesheet.EnableCalculation = true;

                //  restore cursor
                ExcelIA.RestoreCursor();

                // Display messages
                m_e4logger.DisplayMessages();

                ReleaseComObject(Activesheet);
                
            }
            else if (Command == "ESTABLISH_ROBOT_CONNECTION")
			{
			}
			else if (Command == "E4ROBOT_HELP_ABOUT")
			{
                // Five arguments are passed to the host's About: the title with the version, the
                // bitmap path under ResPath, two empty strings, and the demo label. The demo label
                // is used only when dialogNumber is 999.
                Object[] ap = {Strings.Texts.strProgramName + ADDIN_VERSION,
						m_Data.ResPath + "\\about.bmp",
						"",
						"",  
					   (System.Convert.ToInt32( dialogNumber)==999? Strings.Texts.strDemoVersion :"")};
				    JALVANO.GetType().InvokeMember("About",
									    BindingFlags.InvokeMethod, null, JALVANO, ap);
			}
			else if (Command == "E4ROBOT_HELP_MAIN")
			{
			    // Opens the general help topic, parented to the stored main window.
			    WizardsUtils.ShowHelp(m_Data.MainWindow,
			    E4RHelpResource.HIDD_GENERAL_INFO_JALVANO_4_ROBOT);
			}
			else if (Command == "E4ROBOT_HELP_IDX")
			{
			    String helpFileName;
			    // The language is padded to three digits in the help file name. For example, 1
			    // gives "001", 33 gives "033" and 100 gives "100".
			    if (JalvanoLanguage >= 100)
				    helpFileName = "" + JalvanoLanguage;
			    else if (JalvanoLanguage < 10)
				    helpFileName = "00" + JalvanoLanguage;
			    else
				    helpFileName = "0" + JalvanoLanguage;
			    // With JalvanoHelpPath "C:\h" and language 33, the result is "C:\h\es4r_033.chm".
			    String helpPath = JalvanoHelpPath + "\\es4r_" + helpFileName + ".chm";
			    HHInterop.HtmlHelp_DisplayIndex(m_Data.MainWindow,
			    helpPath, "");
			}
            return true;
		}

		/// <summary>
		/// DoProtMsgs
		/// </summary>
		public void DoProtMsgs()
		{
            // Both notices call the host's ShowTTInfo with the text, 3 and false. The prefix
            // differs: the program name for the JALVANO notice and "ROS" for the other.
            Object[] ap;

			// Only one notice is shown. The JALVANO demo notice takes precedence over the ROS one,
			// and nothing is shown unless a dialog number is 999.
			if (dialogNumber == 999)
			{
				Object[] apx1 = { Strings.Texts.strProgramName + " - " + Strings.Texts.strDemoVersion,
				3,
				 false };
				ap = apx1;
				JALVANO.GetType().InvokeMember("ShowTTInfo", BindingFlags.InvokeMethod, null, JALVANO, ap);
			}
			else if (dialogNumberRos == 999)
			{
				Object[] apx2 = { "ROS - " + Strings.Texts.strDemoVersion,
				3,
				 false };
				ap = apx2;
				JALVANO.GetType().InvokeMember("ShowTTInfo", BindingFlags.InvokeMethod, null, JALVANO, ap);
			}
		}

		/// <summary>
		/// Releases a host reference that is a COM object; a managed one is left to the collector.
		/// </summary>
		private static void ReleaseComObject(object o)
		{
			// A null reference or a managed object is skipped, so the method can be called on
			// fields that were never set.
			if (o != null && Marshal.IsComObject(o))
				Marshal.ReleaseComObject(o);
		}

		///<summary>
		/// ReSet etabs status
		///</summary>
		public void ReSet()
		{
            // Delegates to ExcelIA.ReSet. CALCULATE_WORKSHEET calls it before any other step.
            ExcelIA.ReSet();
		}
			
		/// <summary>
		/// Addins JALVANO interface
		/// </summary>
        /// <returns>the JALVANO</returns>
        public static System.Object JALVANO
		{
			get
			{
				// Null until the host calls Interface with Id "JALVANO", and null again after
				// UnInitialize.
				return m_JALVANO;
			}
		}

		/// <summary>
		/// Excel interface
		/// </summary>
        /// <returns>the Excel application</returns>
        public static Excel._Application Excel
		{
			get
			{
				// Null until Initialize succeeds, and null again after UnInitialize.
				return m_ExcelApplication;
			}
		}
	};
	#endregion
}
