// Stand-in for the extension framework's unit service (REX.Common.REXUnits): base units are the
// metre and the degree; the CAD host's interface units are the foot and the radian.
using System;
using Autodesk.REX.Common;

namespace REX.Common
{
    public class REXUnits
    {
        public enum EnumUnits { BaseDistance, length, angle }

        /// <summary>The length unit the user chose for display ("m", "mm", "in" or "ft").</summary>
        public string LengthDisplayUnit { get; set; } = "m";

        private static double ToBaseFactor(string unit)
        {
            switch (unit)
            {
                case "m": return 1.0;
                case "mm": return 0.001;
                case "in": return 0.0254;
                case "ft": return 0.3048;
                case "deg": return 1.0;
                default: throw new ArgumentException("Unknown unit " + unit + ".");
            }
        }

        /// <summary>A value given in <paramref name="unit"/> (times <paramref name="factor"/>) in base units.</summary>
        public double CalculateToBase(double value, double factor, string unit)
        {
            return value * factor * ToBaseFactor(unit);
        }

        public double CalculateFromBase(double value, double factor, string unit)
        {
            return value / (factor * ToBaseFactor(unit));
        }

        private static double InterfaceFactor(EnumUnits kind, REXInterfaceType product)
        {
            if (product != REXInterfaceType.Revit && product != REXInterfaceType.RevitAddin)
                return 1.0;
            return kind == EnumUnits.angle ? 180.0 / Math.PI : 0.3048;
        }

        /// <summary>A base value in the product's interface units.</summary>
        public double Interface(double value, EnumUnits kind, REXInterfaceType product)
        {
            return value / InterfaceFactor(kind, product);
        }

        /// <summary>An interface value of the product in base units.</summary>
        public double Base(double value, EnumUnits kind, REXInterfaceType product)
        {
            return value * InterfaceFactor(kind, product);
        }

        public string DisplayName(EnumUnits kind, bool shortName)
        {
            return kind == EnumUnits.angle ? "deg" : LengthDisplayUnit;
        }
    }
}
