// Stand-in for the extension framework's geometry helpers (REX.Common.Geometry): a mutable,
// serializable point/vector and the vector utilities the SDNF reader computes with.
using System;

namespace REX.Common.Geometry
{
    [Serializable]
    public class REXxyz
    {
        public REXxyz() { }
        public REXxyz(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public double x;
        public double y;
        public double z;

        /// <summary>The vector scaled to length 1; a zero vector gives NaN components.</summary>
        public REXxyz GetUnitVector()
        {
            double length = Math.Sqrt(x * x + y * y + z * z);
            return new REXxyz(x / length, y / length, z / length);
        }
    }

    public static class REXGeomUtilityBase
    {
        public const double Tolerance = 1e-9;

        public static REXxyz CrossProduct(REXxyz a, REXxyz b)
        {
            return new REXxyz(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static bool IsEqual(double a, double b)
        {
            return Math.Abs(a - b) < Tolerance;
        }

        /// <summary>The angle between two vectors in radians, from 0 to pi; NaN when either is a zero vector.</summary>
        public static double AngleBetweenVect(REXxyz a, REXxyz b)
        {
            double la = Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z);
            double lb = Math.Sqrt(b.x * b.x + b.y * b.y + b.z * b.z);
            if (la == 0 || lb == 0 || double.IsNaN(la) || double.IsNaN(lb))
                return double.NaN;
            double cos = (a.x * b.x + a.y * b.y + a.z * b.z) / (la * lb);
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos)));
        }
    }
}
