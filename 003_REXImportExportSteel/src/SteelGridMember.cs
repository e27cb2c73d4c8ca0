using System;
using System.Text;
using System.Runtime.Serialization;
using Autodesk.Revit.DB;
using REX.Common.Geometry;
using REX.Common.Parameters;
using Autodesk.REX.Common;
using REX.ImportExport.Steel.Resources.Strings;
using REX.ContentGenerator;

namespace REX.ImportExport.Steel
{
    /// <summary>
    /// Klasa reprezentuje serializowalny obiekt utworzonego członka siatki konstrukcji stalowej. 
    /// </summary>
    [Serializable]
    public class SteelGridMember : SteelMember
    {
        /// <summary>
        /// Konstruktor domyślny.
        /// </summary>
        /// <param name="extension">Instancja rozszerzenikowa</param>
        public SteelGridMember(SteelExtension extension)
            : base(extension)
        {
            // Defaults so that serializing a new member never writes null values.
            Label = string.Empty;
            StartPoint = new REXxyz(0, 0, 0);
            EndPoint = new REXxyz(0, 0, 0);

        }

        /// <summary>
        /// Konstruktor na potrzeby wywołania ze strony serializacji (typowo Revit).
        /// </summary>
        /// <param name="info">Instancja <see cref="SerializationInfo"/>.</param>
        /// <param name="context">Kontekst <see cref="StreamingContext"/>.</param>
        protected SteelGridMember(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The keys come from the property names, so renaming a property makes previously saved
            // data unreadable.
            Label = info.GetString(nameOf(() => Label));
            StartPoint = (REXxyz)info.GetValue(nameOf(() => StartPoint), typeof(REXxyz));
            EndPoint = (REXxyz)info.GetValue(nameOf(() => EndPoint), typeof(REXxyz));
        }

        protected override void InitializeSteelMember()
        {
            // Only Revit gets a product member; in other products it stays null and every create,
            // update and delete step just returns true.
            if (ThisContext.Product.Type == REXInterfaceType.Revit)
            {
                SteelMemberProduct = new SteelGridMemberRevit(this);
            }
        }

        #region serialization

        /// <summary>
        /// Standardowa implementacja interfejsu <see cref="ISerializable"/>.
        /// <para>Metoda formatuje obiekt do serializacji.</para>
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // These keys must match the ones read in the serialization constructor.
            info.AddValue(nameOf(() => Label), Label);
            info.AddValue(nameOf(() => StartPoint), StartPoint);
            info.AddValue(nameOf(() => EndPoint), EndPoint);
        }
        #endregion serialization

        /// <summary>
        /// Właściwość zwraca lub ustawia etykietę
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// Właściwość zwraca lub ustawia początkowy punkt elementu.
        /// </summary>
        public REXxyz StartPoint { get; set; }
        /// <summary>
        /// Właściwość zwraca lub ustawia końcowy punkt elementu.
        /// </summary>
        public REXxyz EndPoint { get; set; }
    }
}
