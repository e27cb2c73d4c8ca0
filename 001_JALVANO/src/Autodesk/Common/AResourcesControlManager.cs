namespace Autodesk.Common
{
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	using Autodesk.Common;
	
			

	/// <summary>
	/// Description résumée de AResourcesControlManager.
	/// </summary>
	[ComVisible (false)]
	internal class AResourcesControlManager
	{
		/// <summary>
		/// Manager Singleton
		/// </summary>
		static AResourcesControl.Manager m_ResControl;
		static Assembly assembly;

		/// <summary>
		/// Récupère le manager l'instance de Manager
		/// </summary>
		/// <returns>Instance du manager</returns>
		public static AResourcesControl.Manager Get()
		{
			return Get("res", 1);
		}
		/// <summary>
		/// Récupère le manager l'instance de Manager
		/// </summary>
		/// <param name="Lang">Langue du fichier de ressources</param>
		/// <returns>Instance du manager</returns>
		public static AResourcesControl.Manager Get(long Lang)
		{
			return Get("res", Lang);
		}

		/// <summary>
		/// Récupère le manager l'instance de Manager
		/// </summary>
		/// <param name="SubPath">Répertoire où se trouve les resources
		/// </param>
		/// <param name="Lang">Langue du fichier de ressources</param>
		/// <returns>Instance du manager</returns>
		public static AResourcesControl.Manager Get(string SubPath, long Lang)
		{
			// The manager is created once; later calls return it unchanged, so SubPath and Lang
			// only matter on the first call.
			if(ReferenceEquals(m_ResControl, null))
			{
				m_ResControl = new AResourcesControl.Manager(MainAssembly, Lang, SubPath);
				// If the requested language file is missing, fall back to language 1 and load
				// again on the same instance.
				if(! m_ResControl.Loaded())
				{
					//Fichier Language non existant Tenter le chargment du language par defaut
					m_ResControl.Language= 1;
					m_ResControl.Load();
				}
			}
			return m_ResControl;
		}

		/// <summary>
		/// Récupére ou fixe l'assembly utilisé pour 
		/// </summary>
		public static Assembly MainAssembly
		{
			get
			{
				// Falls back to the executing assembly until a caller sets one, so set it before
				// the first Get to take effect.
				return assembly == null       // if no explicit set has been called
					? Assembly.GetExecutingAssembly() : assembly;
			}
			set { assembly = value; }
		}
	}
}
