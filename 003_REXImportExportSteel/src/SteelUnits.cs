using System;
using REX.Common;

namespace REX.ImportExport.Steel
{
    /// <summary>
    /// Obiekt obsługujący jednostki specyficzne dla wtyczek Steel.
    /// </summary>
    public class SteelUnits : SteelExtensionObject
    {
        /// <summary>
        /// Konstruktor domyślny.
        /// </summary>
        /// <param name="extension">Instancja rozszerzenikowa</param>
        public SteelUnits(SteelExtension extension)
            : base(extension)
        {
        }
        #region members

        /// <summary>
        /// Metoda konwertuje podaną wartość z jednostek Base na aplikacyjne.
        /// </summary>
        /// <param name="value">Wartość do konwersji.</param>
        /// <returns>Przeskalowana wartość.</returns>
        public double BaseToInterfaceLength(double value)
        {
            // Converts through the shared unit settings for the current product type, so the
            // result follows the active product's length units.
            return ThisExtension.Units.Interface(value, REXUnits.EnumUnits.BaseDistance, ThisContext.Product.Type);
        }

        /// <summary>
        /// Metoda konwertuje podaną wartość z jednostek aplikacyjnych dla długości na Base.
        /// </summary>
        /// <param name="value">Wartość do konwersji.</param>
        /// <returns>Przeskalowana wartość.</returns>
        public double InterfaceToBaseLength(double value)
        {
            return ThisExtension.Units.Base(value, REXUnits.EnumUnits.BaseDistance, ThisContext.Product.Type);
        }

        /// <summary>
        /// Metoda konwertuje podaną wartość z jednostek Base na aplikacyjne.
        /// </summary>
        /// <param name="value">Wartość do konwersji.</param>
        /// <returns>Przeskalowana wartość.</returns>
        public double BaseToInterfaceAngle(double value)
        {
            // Multiplies degrees by pi/180, so 180 becomes about 3.1416; despite the method name,
            // the output is in radians.
            return value * Math.PI / 180;
        }
        /// <summary>
        /// Metoda konwertuje podaną wartość z jednostek aplikacyjnych dla kątów na Base.
        /// </summary>
        /// <param name="value">Wartość do konwersji.</param>
        /// <returns>Przeskalowana wartość.</returns>
        public double InterfaceToBaseAngle(double value)
        {
            // Inverse of the method above: radians times 180/pi, so pi/2 becomes 90.
            return value * 180 / Math.PI;
        }
        #endregion //members
    }
}
