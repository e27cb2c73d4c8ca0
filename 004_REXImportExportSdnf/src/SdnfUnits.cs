/*
 * Converts lengths, angles and points between SDNF file units, the extension's base units and the
 * units shown in the interface. Each length method maps a DB.LinearUnits value to a unit name and
 * hands it to the REX unit system's CalculateToBase or CalculateFromBase. Interface conversions
 * pass through base units. DisplayToSdnf turns the displayed length unit back into a
 * DB.LinearUnits value that the length methods accept.
 */
using System;

using REX.ImportExport.Steel;

namespace REX.ImportExport.Sdnf {

    public class SdnfUnits : SteelUnits, ISdnfExtensionObject {

        public SdnfUnits(SdnfExtension extension) : base(extension) { }

        /// <summary>
        /// Maps millimeters, inches and feet to "mm", "in" and "ft"; any other LinearUnits value
        /// falls back to "m", so meters and unlisted units convert the same way.
        /// </summary>
        public double SdnfToBaseLength(double value, DB.LinearUnits linearUnits) {
            string LU = "m";
            switch (linearUnits) {
                case DB.LinearUnits.millimeters:
                    LU = "mm";
                    break;
                case DB.LinearUnits.inches:
                    LU = "in";
                    break;
                case DB.LinearUnits.feet:
                    LU = "ft";
                    break;
            }
            return ((Common.REXExtension)SdnfExtension).Units.CalculateToBase(value, 1, LU);
        }

        /// <summary>
        /// Uses the same unit mapping as SdnfToBaseLength, so converting a value to base and back
        /// gives the starting value for a given unit.
        /// </summary>
        public double BaseToSdnfLength(double value, DB.LinearUnits linearUnits) {
            string LU = "m";
            switch (linearUnits) {
                case DB.LinearUnits.millimeters:
                    LU = "mm";
                    break;
                case DB.LinearUnits.inches:
                    LU = "in";
                    break;
                case DB.LinearUnits.feet:
                    LU = "ft";
                    break;
            }
            return ((Common.REXExtension)SdnfExtension).Units.CalculateFromBase(value, 1, LU);
        }

        /// <summary>
        /// SDNF angles are always treated as degrees, so no unit argument is taken.
        /// </summary>
        public double SdnfToBaseAngle(double value) {
            return ((Common.REXExtension)SdnfExtension).Units.CalculateToBase(value, 1, "deg");
        }

        public double BaseToSdnfAngle(double value) {
            return ((Common.REXExtension)SdnfExtension).Units.CalculateFromBase(value, 1, "deg");
        }

        /// <summary>
        /// Converts x, y and z separately, each with the same linear unit.
        /// </summary>
        public Common.Geometry.REXxyz SdnfToBaseXyz(Common.Geometry.REXxyz value, DB.LinearUnits linearUnits) {
            return new Common.Geometry.REXxyz(SdnfToBaseLength(value.x, linearUnits), SdnfToBaseLength(value.y, linearUnits), SdnfToBaseLength(value.z, linearUnits));
        }

        public Common.Geometry.REXxyz BaseToSdnfXyz(Common.Geometry.REXxyz value, DB.LinearUnits linearUnits) {
            return new Common.Geometry.REXxyz(BaseToSdnfLength(value.x, linearUnits), BaseToSdnfLength(value.y, linearUnits), BaseToSdnfLength(value.z, linearUnits));
        }

        /// <summary>
        /// Converts from interface units to base units for the current product type first, then
        /// from base units to SDNF units.
        /// </summary>
        public double InterfaceToSdnfLength(double value, DB.LinearUnits linearUnits) {
            value = ((Common.REXExtension)SdnfExtension).Units.Base(value, Common.REXUnits.EnumUnits.length, ThisContext.Product.Type);
            return BaseToSdnfLength(value, linearUnits);
        }

        /// <summary>
        /// Runs in the opposite order to InterfaceToSdnfLength: SDNF units to base units, then base
        /// units to interface units.
        /// </summary>
        public double SdnfToInterfaceLength(double value, DB.LinearUnits linearUnits) {
            double ret = SdnfToBaseLength(value, linearUnits);
            return ThisExtension.Units.Interface(ret, Common.REXUnits.EnumUnits.length, ThisContext.Product.Type);
        }

        public double InterfaceToSdnfAngle(double value) {
            value = ((Common.REXExtension)SdnfExtension).Units.Base(value, Common.REXUnits.EnumUnits.angle, ThisContext.Product.Type);
            return BaseToSdnfAngle(value);
        }

        public double SdnfToInterfaceAngle(double value) {
            double ret = SdnfToBaseAngle(value);
            return ThisExtension.Units.Interface(ret, Common.REXUnits.EnumUnits.angle, ThisContext.Product.Type);
        }

        /// <summary>
        /// A display name other than "mm", "in" or "ft" gives meters.
        /// </summary>
        public DB.LinearUnits DisplayToSdnf() {
            var LU = DB.LinearUnits.meters;
            switch (ThisExtension.Units.DisplayName(Common.REXUnits.EnumUnits.length, true)) {
                case "mm":
                    LU = DB.LinearUnits.millimeters;
                    break;
                case "in":
                    LU = DB.LinearUnits.inches;
                    break;
                case "ft":
                    LU = DB.LinearUnits.feet;
                    break;
            }
            return LU;
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if ThisExtension is not an SdnfExtension.
        /// </summary>
        public SdnfExtension SdnfExtension { get { return (SdnfExtension)ThisExtension; } }
    }

}
