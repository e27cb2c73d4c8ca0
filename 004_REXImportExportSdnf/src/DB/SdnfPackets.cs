using System;
using System.Collections.Generic;

namespace REX.ImportExport.Sdnf.DB
{
    /// <summary>
    /// Defines a 10 packet (frame members) of an SDNF file
    /// </summary>
    public class Packet10 : Packet
    {
        public Packet10()
        {
        }

        public LinearUnits LinearUnit { get; set; }
        public Int32 NumberOfMembers { get; set; }
        /// <summary>
        /// Members is a public field rather than a property. It is initialised here, so adding to
        /// it never needs a null check.
        /// </summary>
        public List<SdnfFrameElement> Members = new List<SdnfFrameElement>();
    }
    /// <summary>
    /// Defines a 50 packet (grid sets) of an SDNF file
    /// </summary>
    public class Packet50 : Packet
    {
        public Packet50()
        {
            // Starts with no grid sets and an empty, non-null list.
            NumberOfGridSets = 0;
            GridSets = new List<GridSet>();
        }

        public Int32 NumberOfGridSets { get; set; }
        public List<GridSet> GridSets { get; set; }
    }
}
