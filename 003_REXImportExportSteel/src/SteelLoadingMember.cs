/*
 * A serializable steel member that carries a loading id, a loading type and a description. New
 * instances default to 0, 0 and an empty string. The three values are saved and restored under
 * keys built by nameOf from the same property expressions, so the writer and reader stay in step.
 * When the context product is Revit, InitializeSteelMember attaches a Revit-side helper.
 */
namespace REX.ImportExport.Steel
{
    using Autodesk.REX.Common;
    using REX.Common;
    using REX.Geometry;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class SteelLoadingMember : SteelMember
    {
        public SteelLoadingMember(SteelExtension extension)
            : base(extension)
        {
            LoadingId = default(int);
            LoadingType = default(int);
            Description = string.Empty;
        }

        #region Serialization

        protected SteelLoadingMember(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // GetInt32 and GetString throw SerializationException when a key is absent, so data
            // saved without these fields cannot be read here.
            LoadingId = info.GetInt32(nameOf(() => LoadingId));
            LoadingType = info.GetInt32(nameOf(() => LoadingType));
            Description = info.GetString(nameOf(() => Description));
        }

        #endregion

        #region Overrides

        protected override void InitializeSteelMember()
        {
            // For any other product type SteelMemberProduct is left as it was.
            if (base.ThisContext.Product.Type == REXInterfaceType.Revit)
            {
                SteelMemberProduct = new SteelLoadingMemberRevit(this);
            }

            return;

        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base member data goes first, matching the base constructor call in the
            // deserialization constructor.
            base.GetObjectData(info, context);

            info.AddValue(nameOf(() => LoadingId), LoadingId);
            info.AddValue(nameOf(() => LoadingType), LoadingType);
            info.AddValue(nameOf(() => Description), Description);
        }

		#endregion

		#region Properties

		public int LoadingId { get; set; }

        public int LoadingType { get; set; }

        public string Description { get; set; }

        #endregion
    }
}
