namespace REX.ImportExport.Sdnf.DB
{
    /// <summary>
    /// Packet numbers in steps of ten, matching the Packet Id values read from the file.
    /// </summary>
    public enum PacketNames
    {
        Packet_00,

        Packet_10,

        Packet_20,

        Packet_30,

        Packet_40,

        Packet_50,

        Packet_60
    } //End PacketNames enum

    /// <summary>Specifies the Sdnf linear units</summary>
    public enum LinearUnits
    {
        /// <summary>
        /// The order of the members fixes their integer values, so inserting members changes any
        /// values that were stored as numbers.
        /// </summary>
        feet,
        meters,
        inches,
        millimeters,
        /// <summary>
        /// "unknown" marks a unit value that could not be matched to one of the other four.
        /// </summary>
        unknown

    }

    public enum Release
    {
        NoRelease,
        Release,
        N = NoRelease,
        Y = Release
    }

    public enum LinearMemberType
    {
        beam,
        column,
        brace,
        HBrace,
        VBrace,
        /// <summary>
        /// "none" is the fallback when a member does not fit any of the listed types.
        /// </summary>
        none
    }

    public enum Materials
    {
        Steel,

        Concrete,

        Aluminium,

        Plastic,

        Timber,

        Other
    } //End Materials enum

/// <summary>Specifies the fireproofing type that has been applied to a steel member</summary>
public enum FireproofingTypes
    {
        None,

        ShopApplied,

        FieldApplied
    }
 
/// <summary>Specifies the fireproofing type description</summary>
public enum FireproofingDescriptions
    {
        None,

        ContourFullyEncased,

        ContourTopFlangeExposed,

        BlockFullyEncased,

        BlockTopFlangeExposed
    }

    public enum LoadingTypes
    {
        loadCase,

        loadCombination,

        none
    }
}
