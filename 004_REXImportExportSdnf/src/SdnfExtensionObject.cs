/*
 * Abstract bases for objects owned by an SdnfExtension. One exposes the owner typed as
 * SdnfExtension, and the other adds ISerializable support that writes no fields.
 */
using REX.Common;
using System;
using System.Runtime.Serialization;

namespace REX.ImportExport.Sdnf
{
    public abstract class SdnfExtensionObject : Steel.SteelExtensionObject, ISdnfExtensionObject
    {
        /// <summary>
        /// Create a new REXExtensionObject
        /// </summary>
        public SdnfExtensionObject(SdnfExtension extension) : base(extension) { }

        public SdnfExtension SdnfExtension
        {
            get
            {
                // Throws InvalidCastException if the owning extension is not an SdnfExtension.
                return (SdnfExtension)ThisExtension;
            }
        }
      
    }

    [Serializable]
    public abstract class SdnfExtensionObjectSerializable : SdnfExtensionObject, ISerializable
    {
        public SdnfExtensionObjectSerializable(SdnfExtension extension) : base(extension) { }

        /// <summary>
        /// For deserialization
        /// </summary>
        protected SdnfExtensionObjectSerializable(SerializationInfo info, StreamingContext context) : base(REXExtensionObjectSerializable.TryGetExtension(context) as SdnfExtension) { }

        /// <summary>
        /// Writes nothing; it is virtual so derived types can add fields. The deserialization
        /// constructor recovers the owner with as, which yields null for another extension type.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
