using System;
using System.Runtime.Serialization;
using REX.ImportExport.Steel;

namespace REX.ImportExport.Sdnf
{
    /// <summary>
    /// The SDNF import as it is kept on the host: the steel members with their element ids.
    /// </summary>
    [Serializable]
    public class SdnfDataSerializable : SteelDataSerializable
    {
        public SdnfDataSerializable(SdnfData sdnfData)
            : base(sdnfData)
        {
        }

        public SdnfDataSerializable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
