/*
 * Holds the values of an SDNF packet 00 as plain settable properties, with no parsing or checking
 * of their text. Packet is an empty common base, and Packet00 starts every field at a defined
 * value so that no string and no Loadings is null.
 */
namespace REX.ImportExport.Sdnf.DB
{
    public class Packet
    {
        public Packet()
        {
        }
    }

    public class Packet00 : Packet
    {       
        public Packet00()
        {
            this.SdnfVersionNumber = string.Empty;
            this.EngineerinFirmId = string.Empty;
            this.ClientId = string.Empty;
            this.StructureId = string.Empty;
            this.ProjectId = string.Empty;
            this.Date = string.Empty;
            this.Time = string.Empty;
            // The revision starts at 1, while the record count below starts at 0.
            this.RevisionNumber = 1;
            this.IssueCode = string.Empty;
            this.DesignCode = string.Empty;
            // This count is stored apart from Loadings, and nothing here keeps the two in step.
            this.NumberOfLoadingRecords = 0;
            this.Loadings = new Loadings();
        }

        public string SdnfVersionNumber { get; set; }
        public string EngineerinFirmId { get; set; }
        public string ClientId { get; set; }
        public string StructureId { get; set; }
        public string ProjectId { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public int RevisionNumber { get; set; }
        public string IssueCode { get; set; }
        public string DesignCode { get; set; }
        public int NumberOfLoadingRecords { get; set; }
        public Loadings Loadings { get; set; }
    }    
}
