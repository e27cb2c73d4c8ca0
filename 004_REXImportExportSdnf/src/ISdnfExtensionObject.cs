/*
 * Implementers expose their SdnfExtension on top of IREXThisExtension.
 */
using REX.Common;

namespace REX.ImportExport.Sdnf
{
    public interface ISdnfExtensionObject : IREXThisExtension
    {
        SdnfExtension SdnfExtension { get; }
    }
}
