/*
 * Holds the list of loading records from an SDNF file and converts each record into a
 * SteelLoadingMember by copying its id, type and description.
 */
using System;
using System.Collections.Generic;

namespace REX.ImportExport.Sdnf.DB
{
    public class Loadings
    {
        public Loadings()
        {
            LoadingRecords = new List<LoadingRecord>();
        }

        public List<LoadingRecord> LoadingRecords { get; set; }
    }
    public class LoadingRecord
    {
        public LoadingRecord()
        {
            LoadingId = 0;
            LoadingType = 0;
            Description = String.Empty;
        }

        public Int32 LoadingId { get; set; }
        public Int32 LoadingType { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Copies the three fields one to one with no unit conversion; the extension goes only to
        /// the SteelLoadingMember constructor.
        /// </summary>
        public REX.ImportExport.Steel.SteelLoadingMember ToSteelMember(SdnfExtension extension)
        {
            return new REX.ImportExport.Steel.SteelLoadingMember(extension)
            {
                LoadingId = this.LoadingId,
                LoadingType = this.LoadingType,
                Description = this.Description
            };
        }
    }
}
