using Autodesk.REX.Common;
using REX.Common;
using REX.Common.Parameters;
using REX.ImportExport.Steel.Resources.Strings;

namespace REX.ImportExport.Steel
{
    /// <summary>
    /// Abstrakcyjna klasa bazowa dla obiektów rozszerzających funkcjonalność wtyczki Steel.
    /// </summary>
    public abstract class SteelExtensionObject : REXExtensionObject, ISteelExtensionObject, IREXThisExtension
    {
        /// <summary>
        /// Konstruktor bazujący na rozszerzeniu bazowym REXExtension.
        /// </summary>
        /// <param name="extension">Instancja rozszerzenikowa.</param>
        public SteelExtensionObject(SteelExtension extension)
            : base(extension)
        {
        }



        /// <summary>
        /// Rozszerzenie wtyczki <see cref="SteelExtension"/>.
        /// </summary>
        public SteelExtension SteelExtension
        {
            // The cast assumes this object was constructed with a SteelExtension; any other
            // extension type makes the getter throw an invalid cast exception.
            get
            {
                return (SteelExtension)ThisExtension;
            }
        }
    }
}
