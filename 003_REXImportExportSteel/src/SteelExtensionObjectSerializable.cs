using System;
using System.Runtime.Serialization;
using REX.Common;

namespace REX.ImportExport.Steel
{
    /// <summary>
    /// Klasa bazowa obiektów rozszerzających klasę <see cref="SteelExtension"/> o możliwość serializacji.
    /// </summary>
    [Serializable]
    public abstract class SteelExtensionObjectSerializable : SteelExtensionObject, ISerializable
    {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="extension">Instancja rozszerzenikowa</param>
        public SteelExtensionObjectSerializable(SteelExtension extension)
            : base(extension)
        {
        }

        /// <summary>
        /// Konstruktor klasy na potrzeby Serializacji.
        /// </summary>
        /// <param name="info">Instancja <see cref="SerializationInfo"/>.</param>
        /// <param name="context">Kontekst <see cref="StreamingContext"/>.</param>
        protected SteelExtensionObjectSerializable(SerializationInfo info, StreamingContext context)
            : base((REXExtensionObjectSerializable.TryGetExtension(context)) as SteelExtension)
        {
        }

        /// <summary>
        /// Metoda opakowująca funkcję <see cref="ISerializable.GetObjectData(SerializationInfo, StreamingContext)"/>.
        /// <para>Metoda formatuje obiekt do serializacji.</para>
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data. </param>
        /// <param name="context">The destination for this serialization. </param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
