using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;


using REX.Common.Geometry;

namespace REX.ImportExport.Steel
{
    #region SteelMemberFrame

    /// <summary>
    /// The class is persisted through ISerializable. Every value written in GetObjectData must be
    /// read back under the same key in the protected constructor.
    /// </summary>
    [Serializable]
    public class SteelMemberFrame : SteelMember
    {
        #region Constructors

        public SteelMemberFrame(SteelExtension extension)
            : base(extension)
        {
            // IsArc and RevitID are not set here, so they keep their defaults of false and 0.
            Id = 0;
            Type = LinearMemberType.unknown;
            SectionSize = string.Empty;
            MaterialName = string.Empty;
            Rotation = 0.0;
            Radius = 0.0;

            // Points and vectors start as zero vectors rather than null. This lets a new member be
            // saved before any geometry is assigned.
            StartPoint = new REXxyz(0.0, 0.0, 0.0);
            EndPoint = new REXxyz(0.0, 0.0, 0.0);
            StartCutback = 0.0;
            EndCutback = 0.0;

            PointOnCurve = new REXxyz(0.0, 0.0, 0.0);
            ArcPlaneNormalVector = new REXxyz(0.0, 0.0, 0.0);
            CenterOfArc = new REXxyz(0.0, 0.0, 0.0);
            OrientationVector = new REXxyz(0.0, 0.0, 0.0);

            Mark = string.Empty;
            ArcLength = 0.0;
            ZOffset = 0.0;
            // Every axis at both ends starts as NoRelease.
            End1 = new ReleasesVector(Release.NoRelease, Release.NoRelease, Release.NoRelease);
            End1R = new ReleasesVector(Release.NoRelease, Release.NoRelease, Release.NoRelease);
            End2 = new ReleasesVector(Release.NoRelease, Release.NoRelease, Release.NoRelease);
            End2R = new ReleasesVector(Release.NoRelease, Release.NoRelease, Release.NoRelease);
        }

        /// <summary>
        /// serialization constructor must be defined by classes that implement ISerializable
        /// </summary>
        /// <param name="info">The data to load in to this instance.</param>
        /// <param name="context">The streaming context to use.</param>
        protected SteelMemberFrame(SerializationInfo info, StreamingContext context)
            :base(info,context)
        {
            // Keys come from the property names through nameOf. Renaming a property changes its
            // key, and data saved under the old name no longer loads, because a missing key makes
            // the Get call throw.
            IsArc = info.GetBoolean(nameOf(() => IsArc));
            RevitID = info.GetInt32(nameOf(() => RevitID));
            Id = info.GetInt32(nameOf(() => Id));
            // Enums are restored by their stored value, so the member order of LinearMemberType
            // must stay fixed.
            Type = (LinearMemberType)info.GetValue(nameOf(() => Type), typeof(LinearMemberType));
            SectionSize = info.GetString(nameOf(() => SectionSize));
            MaterialName = info.GetString(nameOf(() => MaterialName));
            Rotation = info.GetDouble(nameOf(() => Rotation));
            Radius = info.GetDouble(nameOf(() => Radius));
            ArcLength = info.GetDouble(nameOf(() => ArcLength));

            OrientationVector =(REXxyz) info.GetValue(nameOf(() => OrientationVector), typeof(REXxyz));
            StartPoint = (REXxyz)info.GetValue(nameOf(() => StartPoint), typeof(REXxyz));
            EndPoint = (REXxyz)info.GetValue(nameOf(() => EndPoint), typeof(REXxyz));

            StartCutback = info.GetDouble(nameOf(() => StartCutback));
            EndCutback = info.GetDouble(nameOf(() => EndCutback));

            PointOnCurve = (REXxyz)info.GetValue(nameOf(() => PointOnCurve), typeof(REXxyz));
            ArcPlaneNormalVector = (REXxyz)info.GetValue(nameOf(() => ArcPlaneNormalVector), typeof(REXxyz));
            CenterOfArc = (REXxyz)info.GetValue(nameOf(() => CenterOfArc), typeof(REXxyz));

            Mark = info.GetString(nameOf(() => Mark));

            End1 = (ReleasesVector)info.GetValue(nameOf(() => End1), typeof(ReleasesVector));
            End1R = (ReleasesVector)info.GetValue(nameOf(() => End1R), typeof(ReleasesVector));
            End2 = (ReleasesVector)info.GetValue(nameOf(() => End2), typeof(ReleasesVector));
            End2R = (ReleasesVector)info.GetValue(nameOf(() => End2R), typeof(ReleasesVector));

            ZOffset = info.GetDouble(nameOf(() => ZOffset));
        }
        #endregion  

        #region New Methods
        protected override void InitializeSteelMember()
        {
            // The Revit product is created only when running in Revit. In any other host this
            // method leaves SteelMemberProduct as it was.
            if (ThisContext.Product.Type == Autodesk.REX.Common.REXInterfaceType.Revit)
                SteelMemberProduct = new SteelMemberFrameRevit(this);
        }
        #endregion       

        #region Serializable
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data goes first, matching the base call in the deserializing constructor.
            base.GetObjectData(info, context);

            // Each value written here is also required by the reading constructor. Adding one
            // means files saved before the addition fail to load.
            info.AddValue(nameOf(() => IsArc), IsArc);
            info.AddValue(nameOf(() => RevitID), RevitID);
            info.AddValue(nameOf(() => Id), Id);
            info.AddValue(nameOf(() => Type), Type);
            info.AddValue(nameOf(() => SectionSize), SectionSize);
            info.AddValue(nameOf(() => MaterialName), MaterialName);
            info.AddValue(nameOf(() => Rotation), Rotation);
            info.AddValue(nameOf(() => Radius), Radius);
            info.AddValue(nameOf(() => ArcLength), ArcLength);

            info.AddValue(nameOf(() => OrientationVector), OrientationVector);
            info.AddValue(nameOf(() => StartPoint), StartPoint);
            info.AddValue(nameOf(() => EndPoint), EndPoint);

            info.AddValue(nameOf(() => StartCutback), StartCutback);
            info.AddValue(nameOf(() => EndCutback), EndCutback);

            info.AddValue(nameOf(() => PointOnCurve), PointOnCurve);
            info.AddValue(nameOf(() => ArcPlaneNormalVector), ArcPlaneNormalVector);
            info.AddValue(nameOf(() => CenterOfArc), CenterOfArc);

            info.AddValue(nameOf(() => Mark), Mark);

            info.AddValue(nameOf(() => End1), End1);
            info.AddValue(nameOf(() => End1R), End1R);
            info.AddValue(nameOf(() => End2), End2);
            info.AddValue(nameOf(() => End2R), End2R);
            info.AddValue(nameOf(() => ZOffset), ZOffset);
        }
        #endregion
 
        #region Nested classes

        /// <summary>
        /// Simple storage class of integers
        /// </summary>
        [Serializable]
        public class IntVector
        {
            public IntVector(int m1, int m2, int m3)
            {
                Member1 = m1;
                Member2 = m2;
                Member3 = m3;
            }
            public int Member1 { get; set; }
            public int Member2 { get; set; }
            public int Member3 { get; set; }
        }

        /// <summary>
        /// Used for setting the member end releases
        /// </summary>
        [Serializable]
        public class ReleasesVector
        {
            /// <summary>
            /// Whole instances are stored for End1 to End2R, so this class must stay serializable.
            /// </summary>
            public ReleasesVector(Release x, Release y, Release z)
            {
                X = x;
                Y = y;
                Z = z;
            }
            public Release X { get; set; }
            public Release Y { get; set; }
            public Release Z { get; set; }
        }

        /// <summary>
        /// The enumeration to set the state of the release.
        /// </summary>
        public enum Release
        {
            /// <summary>
            /// These numbers are what saved data holds, so 0 and 1 must keep their meanings.
            /// </summary>
            NoRelease = 0,
            Release = 1,
            Fix = NoRelease,
            noRelease = NoRelease,
            relFirst = Release,
        }

        /// <summary>
        /// The enumeration to define the type of the linearMember element.
        /// </summary>
        public enum LinearMemberType 
        {
            /// <summary>
            /// Implicit values run from beam = 0 to unknown = 5. Inserting or reordering entries
            /// changes what saved members load as. unknown is the default for new members.
            /// </summary>
            beam,
            column,
            brace,
            HBrace,
            VBrace,
            unknown,
            structure,
            none,
        }
        #endregion

        #region Properties

        /// <summary>
        /// A new member is not an arc until this is set.
        /// </summary>
        public bool IsArc
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the revit unique Element id
        /// </summary>
        public int RevitID { get; set; }

        /// <summary>
        /// Gets or sets the Element Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the Elements type.
        /// </summary>
        public LinearMemberType Type { get; set; }

        /// <summary>
        /// Gets or sets the section size name. 
        /// For example, if the Revit section size is 300*150*10/25 then the size name should be 300x150x10x25. 
        /// </summary>
        public string SectionSize { get; set; }

        /// <summary>
        /// Gets or sets the material name. (Optional)
        /// </summary>
        public string MaterialName { get; set; }

        /// <summary>
        /// Gets or sets the roller/rotation angle in radians.
        /// </summary>
        public double Rotation { get; set; }

        /// <summary>
        /// Gets or sets the Radius for arc elements
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// ArcLength of arc element
        /// </summary>
        public double ArcLength { get; set; }

        /// <summary>
        /// Gets or sets the orientation vector and the start and end point of the member element.
        /// </summary>
        public REXxyz OrientationVector { get; set; }
        public REXxyz StartPoint { get; set; }
        public REXxyz EndPoint { get; set; }

        /// <summary>
        /// Gets or sets the element end cutbacks
        /// </summary>
        public double StartCutback { get; set; }
        public double EndCutback { get; set; }

        /// <summary>
        /// Gets or sets the geometry data of an arc
        /// </summary>
        public REXxyz PointOnCurve { get; set; }
        public REXxyz ArcPlaneNormalVector { get; set; }
        public REXxyz CenterOfArc { get; set; }

        public string Mark { get; set; }

        public double ZOffset { get; set; }

        /// <summary>
        /// Each holds the X, Y and Z release states for one end.
        /// </summary>
        public ReleasesVector End1 { get; set; }
        public ReleasesVector End1R { get; set; }
        public ReleasesVector End2 { get; set; }
        public ReleasesVector End2R { get; set; }
        #endregion
    }
    #endregion
}
