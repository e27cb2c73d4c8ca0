using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Autodesk.Common.AResourcesControl
{
	/// <summary>
	/// The language resources of an assembly: one folder per language code beside it
	/// (res\001, res\033, res\048), each with a language file naming its culture
	/// (Language.xml: &lt;Language Culture="en-US" /&gt;).
	/// </summary>
	public class Manager
	{
		private readonly Assembly assembly;
		private readonly string subPath;
		private string culture;

		public Manager(Assembly assembly, long language, string subPath)
		{
			this.assembly = assembly;
			this.subPath = subPath;
			Language = language;
			Load();
		}

		public long Language { get; set; }

		/// <summary>The culture named by the loaded language file, or null.</summary>
		public string Culture { get { return culture; } }

		public bool Loaded()
		{
			return culture != null;
		}

		/// <summary>Reads the language file of <see cref="Language"/>.</summary>
		public void Load()
		{
			culture = ReadCulture(LanguagePath(assembly, subPath, Language));
		}

		internal static string LanguagePath(Assembly assembly, string subPath, long language)
		{
			string folder = Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
			return Path.Combine(Path.Combine(folder, subPath), language.ToString("000"));
		}

		internal static string ReadCulture(string languagePath)
		{
			string file = Path.Combine(languagePath, "Language.xml");
			return File.Exists(file) ? (string)XDocument.Load(file).Root.Attribute("Culture") : null;
		}
	}

	/// <summary>
	/// Loads a language of the assembly's resources (see <see cref="Manager"/>) and makes its
	/// culture the UI culture of the thread.
	/// </summary>
	public class CultureManager
	{
		private readonly string culture;

		public CultureManager(Assembly assembly, long language)
		{
			culture = Manager.ReadCulture(GetCulturePath(assembly, language));
			Apply();
		}

		public CultureManager(Assembly assembly, string cultureName)
		{
			string res = Path.GetDirectoryName(GetCulturePath(assembly, 1));
			if (Directory.Exists(res))
				culture = Directory.GetDirectories(res).Select(Manager.ReadCulture).FirstOrDefault(c => c == cultureName);
			Apply();
		}

		private void Apply()
		{
			if (culture != null)
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
		}

		public string Culture { get { return culture; } }

		public bool Loaded()
		{
			return culture != null;
		}

		/// <summary>The folder of a language's resources.</summary>
		public string GetCulturePath(Assembly assembly, long language)
		{
			return Manager.LanguagePath(assembly, "res", language);
		}
	}
}
