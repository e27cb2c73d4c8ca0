/*
 * Holds the steel frame, grid and loading member lists for a steel extension and plugs into REX
 * save and load. The BinaryWriter and BinaryReader overrides do nothing. The Stream and IFormatter
 * overrides first register the extension and this object in the formatter's StreamingContext, so
 * objects handled by that formatter can find them through TryGetData. They then write or read the
 * single optional DataSerializable object. The member lists themselves are not written by these
 * overrides; only DataSerializable passes through the formatter.
 */
namespace REX.ImportExport.Steel
{
    using REX.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    #region SteelData
    public class SteelData : REXData, ISteelExtensionObject
    {
        public SteelData(SteelExtension extension)
            : base(extension)
        {
            VersionCurrent = 1;

            // The three member lists start empty, so their getters return non-null lists until a
            // setter assigns null.
            steelFrameMembers = new List<SteelMemberFrame>();
            steelGridMembers = new List<SteelGridMember>();
            steelLoadingMembers = new List<SteelLoadingMember>();
        }

        #region Share Data

        /// <summary>
        /// Searches the StreamingContext in a fixed order. First, the context object itself if it
        /// is a REXData. Next, the dictionary entry under ThisDataPropertyName. Next, the first
        /// REXData among the dictionary's values. Last, the first REXData item of any other
        /// enumerable context. For example, a context holding an object array of a string and a
        /// SteelData returns the SteelData.
        /// </summary>
        public static REXData TryGetData(StreamingContext context)
        {
            var tryGetData = new Func<object, REXData>(o => o as REXData);

            var rexData = tryGetData(context.Context);
            if (rexData == null)
            {
                var rexDataDictionary = (context.Context as IDictionary);
                if (rexDataDictionary != null)
                {
                    if (rexDataDictionary.Contains(ThisDataPropertyName))
                        rexData = (REXData)rexDataDictionary[ThisDataPropertyName];
                    else
                    {
                        foreach (var value in rexDataDictionary.Values)
                        {
                            rexData = tryGetData(value);
                            if (rexData != null)
                                break;
                        }
                    }
                }

                if (rexData == null)
                {
                    // Runs whenever nothing was found above. For a dictionary context the
                    // enumerated items are DictionaryEntry values rather than REXData, so only
                    // non-dictionary collections can match here.
                    var rexDataEnumerable = (context.Context as IEnumerable);
                    if (rexDataEnumerable != null)
                    {
                        foreach (var value in rexDataEnumerable)
                        {
                            rexData = tryGetData(value);
                            if (rexData != null)
                                break;
                        }
                    }
                }
            }

            // Null when no candidate in the context is a REXData.
            return rexData;
        }

        /// <summary>
        /// Attaches value to the context in one of three ways. An empty context becomes value
        /// itself. A dictionary gets value under ThisDataPropertyName unless that key is taken. A
        /// growable list gets value appended unless it already holds it. Any other context object
        /// is left alone and the result is false. True means value was added.
        /// </summary>
        public static bool AddData(ref StreamingContext context, REXData value)
        {
            var result = false;

            if (context.Context == null)
            {
                // StreamingContext is a struct, so the caller's context is replaced rather than
                // modified, keeping its State. This is why the parameter is passed by ref.
                context = new StreamingContext(context.State, value);
                result = true;
            }
            else
            {
                var rexDataDictionary = (context.Context as IDictionary);
                var rexDataList = (context.Context as IList);
                if (rexDataDictionary != null)
                {
                    // An existing entry under the key wins; value is not stored and the method
                    // returns false.
                    if (!rexDataDictionary.Contains(ThisDataPropertyName))
                    {
                        rexDataDictionary.Add(ThisDataPropertyName, value);
                        result = true;
                    }
                }
                else if ((rexDataList != null) && (!rexDataList.Contains(value)) && (!rexDataList.IsFixedSize) && (!rexDataList.IsReadOnly))
                {
                    rexDataList.Add(value);
                    result = true;
                }

            }

            return result;
        }

        public ISerializable DataSerializable { get; set; }

        public virtual void UpdateSaveContext(ref IFormatter formatter)
        {
            // The context is a struct property of the formatter, so it is copied, changed through
            // the ref calls and assigned back. Without the final assignment the additions would be
            // lost.
            var context = formatter.Context;
            REXExtensionObjectSerializable.AddExtension(ref context, this.ThisExtension);
            AddData(ref context, this);
            formatter.Context = context;
        }

        public virtual void UpdateLoadContext(ref IFormatter formatter)
        {
            var context = formatter.Context;
            REXExtensionObjectSerializable.AddExtension(ref context, this.ThisExtension);
            AddData(ref context, this);
            formatter.Context = context;
        }

        #endregion

        #region Overrides

        protected override void OnSetDefaults(Autodesk.REX.Common.REXUnitsSystemType unitsSystem)
        {
        }

        protected override bool OnSave(ref System.IO.BinaryWriter writer)
        {
            return true;
        }

        protected override bool OnLoad(ref System.IO.BinaryReader reader)
        {
            return true;
        }

        protected override bool OnSave(ref System.IO.Stream stream, ref IFormatter formater)
        {
            // Registering first lets objects serialized inside DataSerializable reach this data
            // and its extension through TryGetData.
            UpdateSaveContext(ref formater);

            // rex data serializable
            if (DataSerializable != null)
            {
                // When DataSerializable is null nothing is written at all, which is what the load
                // side detects by finding the stream already at its end.
                formater.Serialize(stream, DataSerializable);
            }

            return true;
        }

        protected override bool OnLoad(ref System.IO.Stream stream, ref IFormatter formater)
        {
            // The load context is filled the same way before deserializing, so deserialization
            // constructors can look up this object and its extension.
            UpdateLoadContext(ref formater);

            // rex data serializable; a save without one wrote nothing, and loads as none
            DataSerializable = stream.Position < stream.Length ? (ISerializable)formater.Deserialize(stream) : null;

            return true;
        }

        #endregion

        #region Properties

        public SteelExtension SteelExtension
        {
            get => (SteelExtension)this.ThisExtension;
        }

        /// <summary>
        /// The setters replace the list reference outright; the caller's list is shared, not
        /// copied.
        /// </summary>
        private List<SteelMemberFrame> steelFrameMembers;

        public List<SteelMemberFrame> SteelFrameMembers
        {
            get => steelFrameMembers;
            set => steelFrameMembers = value;
        }

        private List<SteelGridMember> steelGridMembers;

        public List<SteelGridMember> SteelGridMembers
        {
            get => steelGridMembers;
            set => steelGridMembers = value;
        }

        private List<SteelLoadingMember> steelLoadingMembers;

        public List<SteelLoadingMember> SteelLoadingMembers
        {
            get => steelLoadingMembers;
            set => steelLoadingMembers = value;
        }


        #endregion

        /// <summary>
        /// The key AddData stores this object under and TryGetData checks first in dictionary
        /// contexts.
        /// </summary>
        public const string ThisDataPropertyName = "ThisData";
    }

    #endregion
}
