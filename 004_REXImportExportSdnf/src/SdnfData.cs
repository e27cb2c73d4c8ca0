using System.Linq;
using System.Xml.Linq;
using REX.ImportExport.Sdnf.DB;
using REX.ImportExport.Sdnf.Resources.Strings;
using REX.ImportExport.Steel;

namespace REX.ImportExport.Sdnf
{
    /// <summary>
    /// Data of the SDNF extension: the file read into its packets, the packets chosen for import,
    /// and, as SteelData, the steel members converted from them.
    /// </summary>
    public class SdnfData : SteelData, ISdnfExtensionObject
    {
        public SdnfData(SdnfExtension extension)
            : base(extension)
        {
            FilePath = string.Empty;
            Packet00 = new Packet00();
            Packet10 = new Packet10();
            Packet50 = new Packet50();
            Packet60 = new Packet60();
            ImportFrames = true;
            ImportCurvedMembers = true;
            ImportGrids = true;
        }

        /// <summary>
        /// Parses the file into SdnfExtension.XDoc and reads the packets it holds; a packet the file
        /// does not hold stays empty. Returns false when the file gives no packets at all.
        /// </summary>
        public bool Load(string path)
        {
            FilePath = path;
            SdnfExtension.XDoc = new SdnfToXSdnfParse().Parse(path);
            XSdnfReader reader = new XSdnfReader();

            Packet00 = HasPacket("00") ? reader.Packet00Deserialize(SdnfExtension.XDoc) : new Packet00();
            // Version 3.0 adds four records to each member of packet 10 (as packet 60 reads them).
            SdnfExtension.SdnfVersionMode = Packet00.SdnfVersionNumber == Texts.SDNFv3
                ? SdnfExtension.SdnfVersion.SDNF_Version_3__0 : SdnfExtension.SdnfVersion.SDNF_Version_2__0;
            int recordsPerMember = SdnfExtension.SdnfVersionMode == SdnfExtension.SdnfVersion.SDNF_Version_3__0 ? 10 : 6;

            Packet10 = HasPacket("10") ? reader.Packet10Deserialize(SdnfExtension.XDoc, recordsPerMember) : new Packet10();
            Packet50 = HasPacket("50") ? reader.Packet50Deserialize(SdnfExtension.XDoc) : new Packet50();
            Packet60 = HasPacket("60") ? reader.Packet60Deserialize(SdnfExtension.XDoc) : new Packet60();

            return SdnfExtension.XDoc.Root != null;
        }

        /// <summary>Whether the loaded file holds the packet with this id ("00", "10", "50", "60").</summary>
        public bool HasPacket(string id)
        {
            XDocument doc = SdnfExtension.XDoc;
            return doc != null && doc.Root != null && doc.Root.Elements("Packet").Any(p => (string)p.Attribute("Id") == id);
        }

        /// <summary>Takes the file, its packets and the choice of packets from the dialog data.</summary>
        public void SetFrom(SdnfData dialogs)
        {
            FilePath = dialogs.FilePath;
            Packet00 = dialogs.Packet00;
            Packet10 = dialogs.Packet10;
            Packet50 = dialogs.Packet50;
            Packet60 = dialogs.Packet60;
            ImportFrames = dialogs.ImportFrames;
            ImportCurvedMembers = dialogs.ImportCurvedMembers;
            ImportGrids = dialogs.ImportGrids;
        }

        /// <summary>Converts the chosen packets into SteelFrameMembers and SteelGridMembers.</summary>
        public void ConvertPackets()
        {
            SteelFrameMembers.Clear();
            SteelGridMembers.Clear();

            if (ImportFrames)
                SteelFrameMembers.AddRange(Packet10.Members.Select(m => m.ToSteelMember(SdnfExtension)));
            if (ImportCurvedMembers)
                SteelFrameMembers.AddRange(Packet60.Members.Select(m => m.ToSteelMember(SdnfExtension)));
            if (ImportGrids)
                SteelGridMembers.AddRange(Packet50.GridSets.SelectMany(s => s.GridElements).Select(g => g.ToSteelMember(SdnfExtension)));
        }

        public string FilePath { get; set; }
        public Packet00 Packet00 { get; set; }
        public Packet10 Packet10 { get; set; }
        public Packet50 Packet50 { get; set; }
        public Packet60 Packet60 { get; set; }

        public bool ImportFrames { get; set; }
        public bool ImportCurvedMembers { get; set; }
        public bool ImportGrids { get; set; }

        public SdnfExtension SdnfExtension
        {
            get { return (SdnfExtension)ThisExtension; }
        }
    }
}
