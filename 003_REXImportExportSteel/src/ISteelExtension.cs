/*
 * Declares what a steel import/export extension must provide: new serializable data, lookups from
 * names to family types and materials, and a host object. ISteelExtension combines the base
 * extension interfaces with ISteelExtensionObject, which exposes a SteelExtension.
 */
using System.Collections.Generic;


using REX.Common;
using REX.ContentGenerator.Families;

namespace REX.ImportExport.Steel
{
    #region SteelExtension Interface

    /// <summary>
    /// Declares IREXExtension, ISteelExtensionObject and IREXThisExtension.
    /// </summary>
    public interface ISteelExtension : IREXExtension, ISteelExtensionObject, IREXThisExtension
    {
        SteelDataSerializable CreateNewDataSerializable();
        IDictionary<string, REXFamilyType> MapFamilies(IEnumerable<string> names);
        IDictionary<string, REXFamilyType_Material> MapMaterials(IEnumerable<string> names);
        /// <summary>
        /// Typed as object, so callers must cast it to the host type they expect.
        /// </summary>
        object Host { get; }
    }

    #endregion

    #region SteelExtensionObject Interface

    /// <summary>
    /// Declares IREXThisExtension.
    /// </summary>
    public interface ISteelExtensionObject : IREXThisExtension
    {
        SteelExtension SteelExtension { get; }
    }

    #endregion
}
