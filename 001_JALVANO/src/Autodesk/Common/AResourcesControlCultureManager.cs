using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Reflection;


using Autodesk.Common.AResourcesControl;

namespace Autodesk.Common
{
	/// <summary>
	/// Description résumée de CultureManager.
	/// </summary>
	internal class AResourcesControlCultureManager
	{
		private static long m_Language = -1;
		private static string m_CultureInfo = "";
		static Assembly assembly;
		[DllImport("kernel32.dll")]
		private static extern IntPtr GetSystemDefaultLCID();
		static CultureManager m_ResControl = null;
		static CultureInfo CurrentUICultureRef = null;
		static CultureInfo CurrentCultureRef = null;
		static CultureInfo TempUICultureRef = null;
		static CultureInfo TempCultureRef = null;

		/// <summary>
		/// Récupére ou fixe l'assembly utilisé pour 
		/// </summary>
		public static Assembly MainAssembly
		{
			get
			{
				return assembly == null       // if no explicit set has been called
					? Assembly.GetExecutingAssembly() : assembly;
			}
			set { assembly = value; }
		}
		
		/// <summary>
		/// Récupère le manager l'instance de Manager
		/// </summary>
		/// <returns>Instance du manager</returns>
		public static CultureManager Get()
		{
			return m_ResControl;
		}
		/// <summary>
		/// Récupère le manager l'instance de Manager
		/// </summary>
		/// <param name="Lang">Langue du fichier de ressources</param>
		/// <returns>Instance du manager</returns>
		public static CultureManager Get(long Lang)
		{
			// A different language always builds a new manager through ReGet; the same language
			// reuses the cached one.
			if(Lang != m_Language)
			{
				m_Language = Lang;
				return ReGet(Lang);
			}
			else
			{
				if(ReferenceEquals(m_ResControl, null))
				{
					m_ResControl = new CultureManager(MainAssembly, Lang);
					if(!m_ResControl.Loaded())
					{
						//Fichier Language non existant Tenter le chargment du language par defaut
						m_ResControl = new CultureManager(MainAssembly, 1);
					}
				}
			}
			return m_ResControl;
		}	

		/// <summary>
		/// Recharge la feuille d'internationalisation
		/// </summary>
		/// <param name="Lang">Langue du fichier de ressources</param>
		/// <returns>Instance du manager</returns>
		public static CultureManager ReGet(long Lang)
		{
			// Replaces the cached manager whatever it held; a failed load falls back to language
			// 1.
			m_ResControl = new CultureManager(MainAssembly, Lang);
			if(!m_ResControl.Loaded())
			{
				//Fichier Language non existant Tenter le chargment du language par defaut
				m_ResControl = new CultureManager(MainAssembly, 1);
			}
			return m_ResControl;
		}

		/// <summary>
		/// Récupère le manager l'instance de Manager
		/// </summary>
		/// <param name="CultureInfoName">(name="Culture" of language resource file )  A language (fr-FR, en-US, es-ES, ja-JP, zh-CN)</param>
		/// <returns>Instance du manager</returns>
		public static CultureManager Get(string CultureInfoName)
		{
			// Also reloads when the thread UI culture no longer matches the cached name, so a
			// culture switch is picked up even for the same argument.
			if(CultureInfoName != m_CultureInfo || m_CultureInfo != Thread.CurrentThread.CurrentUICulture.Name)
			{
				m_CultureInfo = CultureInfoName;
				return ReGet(CultureInfoName);
			}
			else
			{
				if(ReferenceEquals(m_ResControl, null))
				{
					m_ResControl = new CultureManager(MainAssembly, CultureInfoName);
					if(!m_ResControl.Loaded())
					{
						//Fichier Language non existant Tenter le chargment du language par defaut
						m_ResControl = new CultureManager(MainAssembly, "en-US");  //"en-US"
					}
				}
			}
			return m_ResControl;
		}	

		/// <summary>
		/// Recharge la feuille d'internationalisation
		/// </summary>
		/// <param name="CultureInfoName">(name="Culture" of language resource file )  A language ("en-US",)</param>
		/// <returns>Instance du manager</returns>
		public static CultureManager ReGet(string CultureInfoName)
		{
			// A failed load falls back to "en-US".
			m_ResControl = new CultureManager(MainAssembly, CultureInfoName);
			if(!m_ResControl.Loaded())
			{
				//Fichier Language non existant Tenter le chargment du language par defaut
				m_ResControl = new CultureManager(MainAssembly, "en-US");
			}
			return m_ResControl;
		}

		/// <summary>
		/// Fixe la valeur de la Culture de l'utilisateur
		/// </summary>
		/// <param name="CultureName">Nom de la Culture (en-US, fr-FR, ...)</param>
		public static void CurrentThreadCultureSet(string CultureName)
		{
			// Only one saved pair is kept, so nested Set calls lose the outer culture; Restore
			// returns to the last saved one.
			TempUICultureRef = Thread.CurrentThread.CurrentUICulture;
			TempCultureRef = Thread.CurrentThread.CurrentCulture;

			Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureName);
			Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureName);
		}

		/// <summary>
		/// Restore la culture
		/// </summary>
		public static void CurrentThreadCultureRestore()
		{
			// Calling this before any Set assigns null from the fields.
			Thread.CurrentThread.CurrentUICulture = TempUICultureRef;
			Thread.CurrentThread.CurrentCulture = TempCultureRef;
		}

		/// <summary>
		/// Recupere la culture par défaut en CultureInfo
		/// System.Threading.Thread.CurrentThread.CurrentCulture.Name
		/// Attention el LC nommé est le Culture Name 
		/// </summary>
		public static CultureInfo UserCurrentCulture
		{
			get
			{
				if(CurrentCultureRef == null)
				{
					try
					{
						// The system default LCID is read once and cached; an unknown LCID throws
						// and the thread culture is used instead.
						CurrentCultureRef = new CultureInfo((int)GetSystemDefaultLCID());
					}
					catch(Exception)
					{
						//Implicitement la culture sera CultureInfo.CurrentCulture
						CurrentCultureRef = System.Threading.Thread.CurrentThread.CurrentCulture;
					}
				}
				return CurrentCultureRef;
			}
		}
		/// <summary>
		/// Recupere la culture UI par défaut en CultureInfo
		/// System.Threading.Thread.CurrentThread.CurrentUICulture.Name
		/// Attention el LC nommé est le Culture Name 
		/// </summary>
		public static CultureInfo UserCurrentUICulture
		{
			get
			{
				if(CurrentUICultureRef == null)
				{
					try
					{
						// Same lookup as the non-UI culture, cached separately.
						CurrentUICultureRef = new CultureInfo((int)GetSystemDefaultLCID());
					}
					catch(Exception)
					{
						//Implicitement la culture sera CultureInfo.CurrentUICulture
						CurrentUICultureRef = System.Threading.Thread.CurrentThread.CurrentUICulture;
					}
				}
				return CurrentUICultureRef; 
			}
		}
	}
}
