/*
 * Carries a SteelData's three member lists through ISerializable formatting. The first constructor
 * takes the lists by reference from a SteelData. GetObjectData writes them after the base class
 * data, and the deserialization constructor reads them back under the same three names. Renaming a
 * key on one side only makes loading fail.
 */
namespace REX.ImportExport.Steel
{
    using REX.Common;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [Serializable]
    public class SteelDataSerializable : SteelExtensionObjectSerializable, ISerializable
    {
        public SteelDataSerializable(SteelData steelData)
            : base(steelData.SteelExtension)
        {
            // Assignment shares the SteelData's lists rather than copying them, so changes to
            // either object show in both until a setter replaces one.
            SteelFrameMembers = steelData.SteelFrameMembers;
            SteelGridMembers = steelData.SteelGridMembers;
            SteelLoadingMembers = steelData.SteelLoadingMembers;
		}

		public SteelDataSerializable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Keys must match those written in GetObjectData; a missing key makes GetValue throw
            // SerializationException.
            SteelFrameMembers = (List<SteelMemberFrame>)info.GetValue("SteelFrameMembers", typeof(List<SteelMemberFrame>));
            SteelGridMembers = (List<SteelGridMember>)info.GetValue("SteelGridMembers", typeof(List<SteelGridMember>));
            SteelLoadingMembers = (List<SteelLoadingMember>)info.GetValue("SteelLoadingMembers", typeof(List<SteelLoadingMember>));
		}

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written before the lists, mirroring the base call in the
            // deserialization constructor.
            base.GetObjectData(info, context);

            info.AddValue("SteelFrameMembers", SteelFrameMembers);
            info.AddValue("SteelGridMembers", SteelGridMembers);
            info.AddValue("SteelLoadingMembers", SteelLoadingMembers);
        }

        public List<SteelMemberFrame> SteelFrameMembers { get; set; }

        public List<SteelGridMember> SteelGridMembers { get; set; }

        public List<SteelLoadingMember> SteelLoadingMembers { get; set; }
    }
}
