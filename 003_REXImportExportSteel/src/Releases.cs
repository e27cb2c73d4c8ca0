namespace REX.ImportExport.Steel
{
    /// <summary>
    /// Informations about a release in structural framing (Steel main structure - column, beam, truss).
    /// </summary>
    class Releases
    {
        #region Fields
        /// <summary>
        /// The first enum value is the default, so a new instance starts as Fixed at both ends.
        /// </summary>
        private ReleaseType end1ReleaseType;
        private ReleaseType end2ReleaseType;
        #endregion //Fields


        #region Enumerators
        /// <summary>
        /// Release type in the end of the structural member.
        /// </summary>
        public enum ReleaseType
        {
            /// <summary>
            /// No-releases (fully fixed) applyed
            /// </summary>
            Fixed,
            /// <summary>
            /// Pinned joint applyed
            /// </summary>
            Pinned,
            /// <summary>
            /// Bending moment released for a member.
            /// </summary>
            BendingMoment,
            /// <summary>
            /// Determines that certain release are free for a member.
            /// </summary>
            UserDefined
        }
        #endregion //Enumerators


        #region Properties

        /// <summary>
        /// Release A3 value
        /// </summary>
        public SteelMemberFrame.Release End1FXRelease { get; set; }
        /// <summary>
        /// Release A5 value
        /// </summary>
        public SteelMemberFrame.Release End1FYRelease { get; set; }
        /// <summary>
        /// Release A4 value
        /// </summary>
        public SteelMemberFrame.Release End1FZRelease { get; set; }
        /// <summary>
        /// Release A9 value
        /// </summary>
        public SteelMemberFrame.Release End1MXRelease { get; set; }
        /// <summary>
        /// Release A11 value
        /// </summary>
        public SteelMemberFrame.Release End1MYRelease { get; set; }
        /// <summary>
        /// Release A10 value
        /// </summary>
        public SteelMemberFrame.Release End1MZRelease { get; set; }
        /// <summary>
        /// Release B3 value
        /// </summary>
        public SteelMemberFrame.Release End2FXRelease { get; set; }
        /// <summary>
        /// Release B5 value
        /// </summary>
        public SteelMemberFrame.Release End2FYRelease { get; set; }
        /// <summary>
        /// Release B4 value
        /// </summary>
        public SteelMemberFrame.Release End2FZRelease { get; set; }
        /// <summary>
        /// Release B9 value
        /// </summary>
        public SteelMemberFrame.Release End2MXRelease { get; set; }
        /// <summary>
        /// Release B11
        /// </summary>
        public SteelMemberFrame.Release End2MYRelease { get; set; }
        /// <summary>
        /// Release B10
        /// </summary>
        public SteelMemberFrame.Release End2MZRelease { get; set; }
        /// <summary>
        /// Release state in the end 1
        /// </summary>
        public ReleaseType End1ReleaseType
        {
            get { return end1ReleaseType; }
            set { end1ReleaseType = value; }
        }
        /// <summary>
        /// Release state in the end 2.
        /// </summary>
        public ReleaseType End2ReleaseType
        {
            get { return end2ReleaseType; }
            // The setter only stores the value. It does not update the individual component
            // releases.
            set
            {
                end2ReleaseType = value;
            }
        }
        #endregion //Properties
    }
}
