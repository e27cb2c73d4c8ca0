using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Autodesk.REX.Common;
using REX.Common.Parameters;
using REX.Common;
using REX.Common.Attributes;
using REX.Common.DFM;
using REX.ImportExport.Steel.Resources.Strings;
using REX.ContentGenerator;
using REX.ContentGenerator.Converters;
using REX.ContentGenerator.Families;

namespace REX.ImportExport.Steel
{
    /// <summary>
    /// Klasa rozszerzająca możliwości wtyczki Steel.
    /// </summary>
    public class SteelExtension : REXExtension
    {
        /// <summary>
        /// Konstruktor rozszerzenia wtyczki.
        /// </summary>
        /// <param name="application">Instancja aplikacji <see cref="REXApplication"/></param>
        public SteelExtension(REXApplication application)
            : base(application)
        {
            // Created here so unit conversion is available before OnCreate runs.
            SteelUnits = new SteelUnits(this);
            SteelExtensionMode = ImportExportMode.None;
        }

        #region enums
        public enum ImportExportMode { None, Import, Export }
        #endregion
        #region members
        /// <summary>
        /// Metoda zwraca dane wtyczki.
        /// </summary>
        /// <returns>Instancja <see cref="REXData"/> z danymi wtyczki.</returns>
        public override REXData GetData()
        {
            return SteelData;
        }

        /// <summary>
        /// Metoda wywoływana podczas tworzenia rozszerzenia wtyczki.
        /// </summary>
        public override void OnCreate()
        {
            // Base initialization runs first, then the product handler, and the family converter
            // is created last.
            base.OnCreate();

            if (ExtensionRef != null)
                ExtensionRef.OnCreate();

            FamilyConverter = new REXFamilyConverter();

            
        }

        /// <summary>
        /// Metoda wywoływana przy wydaniu polecenia uruchomienia wtyczki.
        /// </summary>
        public override void OnRun()
        {
            base.OnRun();
            if (ExtensionRef != null)
                ExtensionRef.OnRun();

            if (!IsClosed && SteelExtensionProduct != null && SteelExtensionProduct.Host != null)
            {
                // Stamps the host with fresh product data on every run that was not closed,
                // through the same swap-and-restore as SaveToHost.
                SaveToHost(SteelExtensionProduct.Host, SteelExtensionProduct.CreateNewDataSerializable());
            }

        }

        /// <summary>
        /// Metoda tworzy obiekty wtyczky.
        /// </summary>
        public override bool Create()
        {
            return base.Create();
        }

        /// <summary>
        /// Metoda ustawia dodatkowe parametry wtyczki.
        /// </summary>
        public override void Setup()
        {
            base.Setup();
        }

        /// <summary>
        /// Metoda usuwa z elementu zapisane na nim dane wtyczki.
        /// </summary>
        /// <param name="element">Element, z którego usuwane są dane.</param>
        public virtual bool ClearHost(object element)
        {
            bool result = true;

            if (this.ThisContext.Product.Type == REXInterfaceType.Revit)
                result = this.Revit.Parameters.ClearHost((Autodesk.Revit.DB.Element)element);

            return result;
        }
        /// <summary>
        /// Metoda zapisuje podane dane na elemencie.
        /// </summary>
        /// <param name="element">Element dokumentu.</param>
        /// <param name="data">Dane, które powinny zostać zapisane na elemencie.</param>
        public virtual bool SaveToHost(object element, ISerializable data)
        {
            bool result = true;

            // The Revit parameter layer serializes whatever SteelData.DataSerializable holds, so
            // the argument is swapped in for the save and the previous value is restored
            // afterwards, also when the save throws.
            ISerializable serializable = this.SteelData.DataSerializable;

            this.SteelData.DataSerializable = data;

            try
            {
                if (this.ThisContext.Product.Type == REXInterfaceType.Revit)
                    result = this.Revit.Parameters.SaveToHost((Autodesk.Revit.DB.Element)element);
            }
            finally
            {
                this.SteelData.DataSerializable = serializable;
            }

            return result;
        }

        /// <summary>
        /// Metoda pobiera z parametrów elementu zawartość i zapisuje w danych i zwraca.
        /// </summary>
        /// <param name="element">Element dokumentu.</param>
        public virtual ISerializable LoadFromHost(object element)
        {
            ISerializable result = null;

            ISerializable serializable = this.SteelData.DataSerializable;

            // Cleared first, so a load that finds nothing returns null instead of the previously
            // held data.
            this.SteelData.DataSerializable = null;

            if (this.ThisContext.Product.Type == REXInterfaceType.Revit)
                this.Revit.Parameters.LoadFromHost((Autodesk.Revit.DB.Element)element);

            result = this.SteelData.DataSerializable;

            // The loaded data is only returned to the caller; the extension's own data is put back
            // unchanged.
            this.SteelData.DataSerializable = serializable;
            return result;
        }

        /// <summary>
        /// Metoda pobiera listę definicji materiałów <see cref="REXFamilyType_Material"/> z bazy konstrukcji stalowych.
        /// </summary>
        /// <param name="names">Kolkecja nazw typów rodzin.</param>
        /// <param name="databasePath">Ścieżka do bazy danych.</param>
        public virtual IDictionary<string, REXFamilyType_Material> GetSteelMaterialDescriptions(IEnumerable<string> names, string databasePath)
        {
            return GetMaterials(names, databasePath);
        }

        /// <summary>
        /// Metoda pobiera liste typów rodzin rozszerzeniowych <see cref="REXFamilyType"/> 
        /// z bazy konstrukcji stalowych dla podanej nazwy typu rodziny <see cref="SteelMemberFrame.LinearMemberType"/> 
        /// i dla podanego strukura formy i materiału typu rodziny.
        /// </summary>
        /// <param name="names">Kolkecja nazw typów rodzin.</param>
        /// <param name="elementType">Nazwa typu rodziny konstrukcji stalowej element struktury lub kolumna <see cref="SteelMemberFrame.LinearMemberType"/></param>
        /// <param name="databasePath">Ścieżka do bazy danych.</param>
        /// <returns>Zwraca kolekcje typów <see cref="REXFamilyType"/>.</returns>
        public virtual IDictionary<string, REXFamilyType> GetSteelFamilies(IEnumerable<string> names, SteelMemberFrame.LinearMemberType elementType, string databasePath)
        {
            if (elementType == SteelMemberFrame.LinearMemberType.structure)
                return GetFamilies(names, EElementType.Structure, databasePath);
            else if (elementType == SteelMemberFrame.LinearMemberType.column)
                return GetFamilies(names, EElementType.Column, databasePath);

            // Any LinearMemberType other than structure or column yields null rather than an empty
            // dictionary.
            return null;
        }

        public virtual IDictionary<string, REXFamilyType_Material> GetMaterials(IEnumerable<string> names, string databasePath)
        {
            Dictionary<string, REXFamilyType_Material> result = new Dictionary<string, REXFamilyType_Material>();
            List<string> namesNotFound = new List<string>();

            foreach (string name in names)
            {
                // Names found in the database win; only the rest go to the product mapper. A name
                // repeated in the input makes Add throw, and so does a mapper result whose key is
                // already present.
                REXFamilyType_Material type = FamilyConverter.GetFamilyMaterial(name, databasePath);
                if (type != null)
                    result.Add(name, type);
                else
                    namesNotFound.Add(name);
            }

            if (namesNotFound.Count > 0)
            {
                IDictionary<string, REXFamilyType_Material> dictionary = MapMaterials(namesNotFound);

                foreach (var pair in dictionary)
                {
                    result.Add(pair.Key, pair.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Metoda pobiera liste typów rodzin rozszerzeniowych <see cref="REXFamilyType"/> z bazy konstrukcji stalowych 
        /// dla podanych nazwach typów rodzin, dla podanego typu rodziny <see cref="EElementType"/> i dla
        /// wewnętrznego materiału domyślnego <see cref="EMaterial.Default"/>.
        /// </summary>
        /// <param name="names">Kolkecja nazw typów rodzin.</param>
        /// <param name="elementType">Typ rodziny <see cref="EElementType"/>.</param>
        /// <param name="databasePath">Ścieżka do bazy danych.</param>
        /// <returns>Zwraca kolekcje typów <see cref="REXFamilyType"/>.</returns>
        public virtual IDictionary<string, REXFamilyType> GetFamilies(IEnumerable<string> names, EElementType elementType, string databasePath)
        {
            Dictionary<string, REXFamilyType> result = new Dictionary<string, REXFamilyType>();
            List<string> namesNotFound = new List<string>();

            foreach (string name in names)
            {
                // Always looks up the default material. Duplicate names throw in the same way as
                // in GetMaterials.
                REXFamilyType type = FamilyConverter.GetFamilyDBSection(elementType, EMaterial.Default, name, databasePath);
                if (type != null)
                    result.Add(name, type);
                else
                    namesNotFound.Add(name);
            }

            if (namesNotFound.Count > 0)
            {
                IDictionary<string, REXFamilyType> dictionary = MapFamilies(namesNotFound);

                foreach (var pair in dictionary)
                {
                    result.Add(pair.Key, pair.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Metoda tworzy mapę typów rodzin <see cref="REXFamilyType"/>
        /// dla podanej kolekcji nazw typów rodzin.
        /// </summary>
        /// <param name="names">Kolekcja łańcuchów tekstowych reprezentujących nazwy typów rodzin.</param>
        public virtual IDictionary<string, REXFamilyType> MapFamilies(IEnumerable<string> names)
        {
            // Without a product handler, unmapped names are simply dropped from the result.
            return this.SteelExtensionProduct != null ? this.SteelExtensionProduct.MapFamilies(names) : new Dictionary<string, REXFamilyType>(0);
        }

        /// <summary>
        /// Metoda tworzy mapę typów materiałów <see cref="REXFamilyType_Material"/>
        /// dla podanej kolekcji nazw typów materiałów.
        /// </summary>
        /// <param name="names">Kolekcja łańcuchów tekstowych reprezentujących nazwy typów materiałów.</param>
        public virtual IDictionary<string, REXFamilyType_Material> MapMaterials(IEnumerable<string> names)
        {
            return this.SteelExtensionProduct != null ? this.SteelExtensionProduct.MapMaterials(names) : new Dictionary<string, REXFamilyType_Material>(0);
        }
        #endregion

        #region properties
        public virtual SteelData SteelData { get; protected set; }
        /// <summary>
        /// Read again on every access, so it follows the document that is currently active.
        /// </summary>
        public Autodesk.Revit.DB.Document ActiveDocument { get { return Revit.ActiveDocument; } }
        public REXFamilyConverter FamilyConverter { get; protected set; }
        public IREXExtension ExtensionRef { get; protected set; }
        protected REXData DataRef { get { return SteelData; } }
        /// <summary>
        /// Throws an invalid cast exception if ExtensionRef is set to an object that does not
        /// implement ISteelExtension.
        /// </summary>
        public ISteelExtension SteelExtensionProduct { get { return (ISteelExtension)ExtensionRef; } }
        public SteelExtensionRevit SteelExtensionRevit { get { return SteelExtensionProduct as SteelExtensionRevit; } }
        public SteelUnits SteelUnits { get; protected set; }
        public ImportExportMode SteelExtensionMode { get; set; }
        #endregion

        #region external calls
        /// <summary>
        /// Metoda wywołuje inicjalizację wtyczki zewnętrznej, jeśli taka istnieje, a następnie metodę bazową.
        /// </summary>
        public override bool OnInitialize()
        {
            // A product handler that refuses initialization stops the call before base
            // initialization runs.
            if (ExtensionRef != null && !ExtensionRef.OnInitialize())
                return false;

            return base.OnInitialize();
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override void OnCreateDialogs()
        {
            base.OnCreateDialogs();

            if (ExtensionRef != null)
                ExtensionRef.OnCreateDialogs();
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override void OnCreateLayout()
        {
            base.OnCreateLayout();

            if (ExtensionRef != null)
                ExtensionRef.OnCreateLayout();
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override void OnSetDialogs()
        {
            base.OnSetDialogs();

            if (ExtensionRef != null)
                ExtensionRef.OnSetDialogs();
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override void OnSetData()
        {
            base.OnSetData();

            if (ExtensionRef != null)
                ExtensionRef.OnSetData();
        }

        /// <summary>
        /// Metoda wywołuje metodę bazową.
        /// </summary>
        public override bool OnDataLoad()
        {
            return base.OnDataLoad();
        }

        /// <summary>
        /// Metoda wywołuje metodę bazową.
        /// </summary>
        public override void OnDataLoaded(bool Result)
        {
            base.OnDataLoaded(Result);
        }

        /// <summary>
        /// Metoda wywołuje metodę bazową.
        /// </summary>
        public override bool OnDataSave()
        {
            return base.OnDataSave();
        }

        /// <summary>
        /// Metoda wywołuje metodę bazową.
        /// </summary>
        public override void OnDataSaved(bool Result)
        {
            base.OnDataSaved(Result);
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override bool OnClear(out bool Implemented)
        {
            // Always returns true; whether clearing happened is reported only through Implemented,
            // which stays false when there is no product handler.
            Implemented = false;

            if (ExtensionRef != null)
                ExtensionRef.OnClear(out Implemented);

            return true;
        }

        /// <summary>
        /// Metoda wywołuje metodę bazową.
        /// </summary>
        public override bool OnLoadTemplate()
        {
            return base.OnLoadTemplate();
        }

        /// <summary>
        /// Metoda wywołuje metodę bazową.
        /// </summary>
        public override bool OnSaveTemplate()
        {
            return base.OnSaveTemplate();
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override bool OnCanRun()
        {
            // Both checks always run; the result is true only when the base and the product
            // handler both allow the run.
            bool result = base.OnCanRun();

            if (ExtensionRef != null)
                result &= ExtensionRef.OnCanRun();

            return result;
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override void OnShowResults()
        {
            base.OnShowResults();

            if (ExtensionRef != null)
                ExtensionRef.OnShowResults();
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override bool OnCanClose(REXCanCloseType Type)
        {
            bool result = true;

            // Here the product handler is asked before the base, and both are always asked, even
            // after one has refused.
            if (ExtensionRef != null)
                result &= ExtensionRef.OnCanClose(Type);

            result &= base.OnCanClose(Type);

            return result;
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override void OnClose()
        {
            base.OnClose();

            if (ExtensionRef != null)
                ExtensionRef.OnClose();
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override void OnActivateLayout(REXLayoutItem LItem, bool Activate)
        {
            base.OnActivateLayout(LItem, Activate);

            if (ExtensionRef != null)
                ExtensionRef.OnActivateLayout(LItem, Activate);
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override void OnErrorSelected(REXErrorsEventArgs e)
        {
            base.OnErrorSelected(e);

            if (ExtensionRef != null)
                ExtensionRef.OnErrorSelected(e);
        }

        /// <summary>
        /// Metoda przekazująca komunikat o zmianie preferencji.
        /// </summary>
        public override void OnPreferencesChanged()
        {
            // The product handler's reaction to the changed preferences happens between these two
            // DFM calls.
            this.DFM.BeforeParamsChange();

            base.OnPreferencesChanged();

            if (ExtensionRef != null)
                ExtensionRef.OnPreferencesChanged();

            this.DFM.AfterParamsChange();
        }

        /// <summary>
        /// Metoda wywołuje metodę na wtyczce zewnętrznej, jeśli taka istnieje.
        /// </summary>
        public override string OnGetText(string Name)
        {
            // A null or empty text from the product handler falls back to the plug-in's resource
            // strings, read in the current UI culture.
            if (ExtensionRef != null)
            {
                string result = ExtensionRef.OnGetText(Name);

                if (!string.IsNullOrEmpty(result))
                    return result;
            }

            return Texts.ResourceManager.GetString(Name);
        }

        /// <summary>
        /// Metoda <see cref="Command(ref REXCommand)"/> wykonywana przy zdarzeniu uruchomienia polecenia <see cref="REXCommand"/>.
        /// </summary>
        /// <param name="CommandStruct">Pola struktury <see cref="REXCommand"/> są przekazywane przez referencję.</param>
        public override object OnCommand(ref REXCommand CommandStruct)
        {
            // A null result from the product handler counts as not handled, and the command goes
            // to the base.
            object result = null;

            if (ExtensionRef != null)
                result = ExtensionRef.OnCommand(ref CommandStruct);

            if (result == null)
                return base.OnCommand(ref CommandStruct);

            return result;
        }

        /// <summary>
        /// Metoda <see cref="Event(ref REXEvent)"/> wykonywana przy zdarzeniu <see cref="REXEvent"/>.
        /// </summary>
        /// <param name="EventStruct">Pola struktury <see cref="REXEvent"/> są przekazywane przez referencję.</param>
        public override object OnEvent(ref REXEvent EventStruct)
        {
            // As with commands, a null result from the product handler passes the event on to the
            // base.
            object result = null;

            if (ExtensionRef != null)
                result = ExtensionRef.OnEvent(ref EventStruct);

            if (result == null)
                return base.OnEvent(ref EventStruct);

            return result;
        }

        /// <summary>
        /// Metoda <see cref="OnCommand(ref REXCommand)"/> wykonywana przy zdarzeniu uruchomienia polecenia <see cref="REXCommand"/>.
        /// </summary>
        /// <param name="CommandStruct">Pola struktury <see cref="REXCommand"/> są przekazywane przez referencję.</param>
        public override object Command(ref REXCommand CommandStruct)
        {
            return base.Command(ref CommandStruct);
        }

        /// <summary>
        /// Metoda <see cref="OnEvent(ref REXEvent)"/> wykonywana przy zdarzeniu <see cref="REXEvent"/>.
        /// </summary>
        /// <param name="EventStruct">Pola struktury <see cref="REXEvent"/> są przekazywane przez referencję.</param>
        public override object Event(ref REXEvent EventStruct)
        {
            return base.Event(ref EventStruct);
        }

        #endregion
    }
}
