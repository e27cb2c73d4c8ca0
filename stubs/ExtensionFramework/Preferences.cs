// Stand-in for the extension framework's preferences and environment (REX.Common): the regional
// section and material catalogues, both served by the catalogue file shipped beside this assembly
// (Catalogues/SteelCatalogue.xml), and the engine's version and paths.
using System;
using System.Collections.Generic;
using System.IO;

namespace REX.Common
{
    public interface IREXPreferences2
    {
        REXRegionalSettings RegionalSettings { get; }
    }

    public class REXPreferences : IREXPreferences2
    {
        public REXRegionalSettings RegionalSettings { get; } = new REXRegionalSettings();
        public IREXPreferences2 PreferencesBase2 { get { return this; } }
    }

    public class REXRegionalSettings
    {
        public REXCatalogues Catalogues { get; } = new REXCatalogues();
    }

    public class REXCatalogues
    {
        public enum KnownNames { Sections, Materials }

        /// <summary>The folder of the shipped catalogue file, beside this assembly (where it was installed, also when shadow-copied).</summary>
        public static string CatalogueFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(new Uri(typeof(REXCatalogues).Assembly.CodeBase).LocalPath), "Catalogues"); }
        }

        public static string DefaultCataloguePath { get { return Path.Combine(CatalogueFolder, "SteelCatalogue.xml"); } }

        private readonly Dictionary<KnownNames, REXCatalogue> catalogues = new Dictionary<KnownNames, REXCatalogue>
        {
            { KnownNames.Sections, new REXCatalogue() },
            { KnownNames.Materials, new REXCatalogue() },
        };

        public REXCatalogues()
        {
            foreach (REXCatalogue catalogue in catalogues.Values)
                if (File.Exists(DefaultCataloguePath))
                    catalogue.Databases.Add(new REXDatabase(DefaultCataloguePath));
        }

        public REXCatalogue this[KnownNames name] { get { return catalogues[name]; } }
    }

    public class REXCatalogue
    {
        public REXDatabases Databases { get; } = new REXDatabases();
    }

    public class REXDatabases : List<REXDatabase>
    {
        public REXDatabase GetSelectedByRegionOne() { return Count > 0 ? this[0] : null; }
    }

    public class REXDatabase
    {
        public REXDatabase(string fullPath) { FullPath = fullPath; }
        public string FullPath { get; }
        public string Name { get { return Path.GetFileNameWithoutExtension(FullPath); } }
    }

    public class REXEnvironment
    {
        public enum PathType { CommonCatalog }

        public REXEnvironment() { }
        public REXEnvironment(string major) { }

        public string GetEngineVersion() { return typeof(REXEnvironment).Assembly.GetName().Version.ToString(); }

        /// <summary>The common catalogue folder, with a trailing separator.</summary>
        public string GetPath(PathType type)
        {
            return REXCatalogues.CatalogueFolder + Path.DirectorySeparatorChar;
        }
    }
}
