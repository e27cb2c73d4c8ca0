/*
 * Turns an XML document of SDNF packets into packet objects: the header (packet 00), straight
 * members (10), curved members (60) and grids (50). Each public PacketNNDeserialize method picks
 * the Packet elements whose Id attribute matches. It then reads Record elements by their Id text
 * and takes values from their Item_N children. Members in packets 10 and 60 share
 * LinearMemberDeserialize, which reads a fixed run of consecutive records and then resets the
 * member type with LinearMemberVaidation. Numeric cells go through ParseInt or ParseDouble, which
 * store 0 on bad input and append the (record, item) pair to the instance's badRecords list, so
 * that list keeps growing across every call on the same reader. Any exception inside a packet
 * method is caught and shown in a Windows Forms message box, and the packet filled so far is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

using REX.ImportExport.Sdnf.Resources.Strings;

namespace REX.ImportExport.Sdnf.DB
{
    /// <summary>
    /// XSdnfReader is a base clas for reading xsdnf file.
    /// </summary>
    public class XSdnfReader
    {

        /// <summary>
        /// xsdnf file path
        /// </summary>
        private string _XSdnfFilePath;

        /// <summary>
        /// bad records are the records with issue that could not be parse in right format/value
        /// </summary>
        private List<KeyValuePair<int, int>> badRecords = new List<KeyValuePair<int, int>>();

        /// <summary>
        /// it checks if the record is double 
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="recordId">recordId</param>
        /// <param name="cellId">cellId</param>
        /// <param name="badRecords">badRecords</param>
        /// <returns>result</returns>
        private static double ParseDouble(string value, int recordId, int cellId, List<KeyValuePair<int, int>> badRecords)
        {
            // NumberStyles.Float with the invariant culture accepts a sign, a '.' decimal point,
            // an exponent and surrounding whitespace, whatever the machine's regional settings
            // are. So " -1.5e3 " gives -1500, while "1,5" and "1,000.0" fail. A null value, which
            // callers pass when the record or item was not found, also fails.
            double result;
            //to be sure all records are ok
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                // One entry is added per failed call. The list does not check for duplicates, so
                // parsing the same cell again on the same reader adds it again.
                badRecords.Add(new KeyValuePair<int, int>(recordId, cellId));
            }
            // TryParse sets result to 0 on failure, so a bad cell comes back as 0.0 and looks like
            // a real zero to the caller; only the badRecords entry tells them apart.
            return result;
        }

        /// <summary>
        /// it checks if the record is integer 
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="recordId">recordId</param>
        /// <param name="cellId">cellId</param>
        /// <param name="badRecords">badRecords</param>
        /// <returns>result</returns>
        private static int ParseInt(string value, int recordId, int cellId, List<KeyValuePair<int, int>> badRecords)
        {
            // Unlike ParseDouble, this uses the default int.TryParse overload: integer style and
            // the current culture. Text such as "3.0", "1e2" or "3000000000", which is beyond the
            // int range, fails, stores 0 and is logged. Surrounding whitespace and a leading sign
            // are accepted.
            int result;
            //to be sure all records are ok
            if (!int.TryParse(value, out result))
            {
                // The pair is (record number, item number) exactly as the caller passes it; the
                // value itself is not kept.
                badRecords.Add(new KeyValuePair<int, int>(recordId, cellId));
            }
            // A failed parse returns 0, which callers then use as a count or code without further
            // checks.
            return result;
        }

        #region Packet 00 Deserialize - Header
        /// <summary>
        /// Packet00Deserialize
        /// </summary>
        /// <param name="xD">XElement</param>
        /// <returns>Packet00</returns>
        public virtual Packet00 Packet00Deserialize(XDocument xD)
        {
            // Created before the try, so the caller always gets an object back; fields never
            // reached keep whatever Packet00 starts them with.
            Packet00 outPacket00 = new Packet00();
            // A Record without an Id attribute, a found Record missing the requested Item element,
            // or a missing record whose null value reaches .Length all throw inside this block and
            // end reading at the catch below.
            try
            {
                // A null document skips all reading and returns the empty packet without showing a
                // message.
                if (xD != null)
                {
                    // The attribute is compared as text, so only exactly "00" matches, not "0". If
                    // several Packet elements match, their records are searched together and
                    // ElementAtOrDefault(0) takes the first match in document order.
                    IEnumerable<XElement> packets = xD.Root.Elements("Packet").Where(el => (string)el.Attribute("Id") == "00");
                    IEnumerable<string> value = null;
                    // i is the record number currently being read; it starts at 1.
                    int i = 1;

                    // The query is lazy and the lambda captures the variable i, not its current
                    // value, so the filter uses whatever i holds when ElementAtOrDefault runs.
                    value = packets.Elements("Record")
                                   .Where(e => e.Attribute("Id").Value == i.ToString())
                                   .Select(e => e.Element("Item_1").Value);

                    // Runs the query with i = 1. A missing record 1 gives null here without
                    // throwing.
                    outPacket00.SdnfVersionNumber = value.ElementAtOrDefault(0);

                    // Only a version string equal to one of these two values moves reading to
                    // record 2. With such a header: record 1 is the version, 2 firm, 3 client, 4
                    // structure, 5 project, 6 date and time, 7 revision and issue code, 8 design
                    // code. Otherwise i stays 1, and every later field is read one record earlier,
                    // starting with the firm id taken from record 1's Item_1, the same cell as the
                    // version.
                    if (outPacket00.SdnfVersionNumber == Texts.SDNFv3 || outPacket00.SdnfVersionNumber == Texts.SDNFv2)
                    {
                        i++;
                    }

                    // Each later field is read with a new query built against the current value of
                    // i.
                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == i.ToString()).Select(e => e.Element("Item_1").Value);
                    outPacket00.EngineerinFirmId = value.ElementAtOrDefault(0);
                    // Overlong text is cut, not rejected; a 95-character firm id keeps its first
                    // 80 characters. If the record is missing the value is null, this check
                    // throws, and the rest of the header is not read.
                    if (outPacket00.EngineerinFirmId.Length > 80)
                    {
                        outPacket00.EngineerinFirmId = outPacket00.EngineerinFirmId.Substring(0, 80);
                    }

                    // Each i++ moves to the next record in the fixed header order.
                    i++;

                    // Client id, capped at 80 characters like the firm id.
                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == i.ToString()).Select(e => e.Element("Item_1").Value);
                    outPacket00.ClientId = value.ElementAtOrDefault(0);
                    if (outPacket00.ClientId.Length > 80)
                    {
                        outPacket00.ClientId = outPacket00.ClientId.Substring(0, 80);
                    }

                    i++;

                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == i.ToString()).Select(e => e.Element("Item_1").Value);
                    // Structure id, also capped at 80.
                    outPacket00.StructureId = value.ElementAtOrDefault(0);
                    if (outPacket00.StructureId.Length > 80)
                    {
                        outPacket00.StructureId = outPacket00.StructureId.Substring(0, 80);
                    }

                    i++;

                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == i.ToString()).Select(e => e.Element("Item_1").Value);
                    // Project id, also capped at 80.
                    outPacket00.ProjectId = value.ElementAtOrDefault(0);
                    if (outPacket00.ProjectId.Length > 80)
                    {
                        outPacket00.ProjectId = outPacket00.ProjectId.Substring(0, 80);
                    }

                    i++;

                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == i.ToString()).Select(e => e.Element("Item_1").Value);
                    // Date (Item_1) and time (Item_2) share one record, so i is not advanced
                    // between them. Each is capped at 30 characters.
                    outPacket00.Date = value.ElementAtOrDefault(0);
                    if (outPacket00.Date.Length > 30)
                    {
                        outPacket00.Date = outPacket00.Date.Substring(0, 30);
                    }

                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == i.ToString()).Select(e => e.Element("Item_2").Value);
                    outPacket00.Time = value.ElementAtOrDefault(0);
                    if (outPacket00.Time.Length > 30)
                    {
                        outPacket00.Time = outPacket00.Time.Substring(0, 30);
                    }

                    i++;

                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == i.ToString()).Select(e => e.Element("Item_1").Value);
                    // Parse failures are logged as item 1 of the record read, record i.
                    outPacket00.RevisionNumber = ParseInt(value.ElementAtOrDefault(0), i, 1, badRecords);
                    // Only an upper bound is applied: 150 becomes 99. Negative values, and the 0
                    // stored after a failed parse, pass through unchanged.
                    if (outPacket00.RevisionNumber > 99)
                    {
                        outPacket00.RevisionNumber = 99;
                    }

                    // Issue code comes from Item_2 of the same record as the revision number and
                    // is capped at 64 characters.
                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == i.ToString()).Select(e => e.Element("Item_2").Value);
                    outPacket00.IssueCode = value.ElementAtOrDefault(0);
                    if (outPacket00.IssueCode.Length > 64)
                    {
                        outPacket00.IssueCode = outPacket00.IssueCode.Substring(0, 64);
                    }

                    i++;

                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == i.ToString()).Select(e => e.Element("Item_1").Value);
                    // The design code is the last header field, capped at 80 characters.
                    outPacket00.DesignCode = value.ElementAtOrDefault(0);
                    if (outPacket00.DesignCode.Length > 80)
                    {
                        outPacket00.DesignCode = outPacket00.DesignCode.Substring(0, 80);
                    }

                    // Set to 0 here; this method reads no loading records.
                    outPacket00.NumberOfLoadingRecords = 0;
                }
            }
            catch
            {
                // Catch-all for the whole header. The message names packet 00 but not the failing
                // record, and the returned packet may be half filled, for example with the firm id
                // set but the client id null. MessageBox.Show blocks until the user closes it.
                System.Windows.Forms.MessageBox.Show(Texts.unableReadAllDataFrom + " " + Texts.packet00 + System.Environment.NewLine +Texts.pleaseCheckSdnfFile + ".",Texts.Warning);
            }

            return outPacket00;
        }
        #endregion

        #region Packet 10 Deserialize - member list
        /// <summary>
        /// Packet10Deserialize
        /// </summary>
        /// <param name="xD">XElement</param>
        /// <param name="numberOfRecords"></param>
        /// <returns>Packet10</returns>
        public virtual Packet10 Packet10Deserialize(XDocument xD, int numberOfRecords)
        {
            // Same pattern as the header: created before the try and returned partly filled if
            // reading fails.
            Packet10 outPacket10 = new Packet10();
            try
            {
                if (xD != null)
                {
                    // Only Packet elements whose Id text is exactly "10" are read.
                    IEnumerable<XElement> packets = xD.Root.Elements("Packet").Where(el => (string)el.Attribute("Id") == "10");

                    // Record 1 holds the linear unit in Item_1 and the member count in Item_2.
                    IEnumerable<string> value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == "1")
                                                                          .Select(e => e.Element("Item_1").Value);

                    string lU = value.ElementAtOrDefault(0);
                    // Case-sensitive exact match with singular or plural forms. "Meters", any
                    // other text, or null from a missing record becomes unknown. Only the unit is
                    // recorded; coordinate values are not converted here.
                    switch (lU)
                    {
                        case "feet":
                        case "foot":
                            outPacket10.LinearUnit = LinearUnits.feet;
                            break;
                        case "inches":
                        case "inch":
                            outPacket10.LinearUnit = LinearUnits.inches;
                            break;
                        case "meters":
                        case "meter":
                            outPacket10.LinearUnit = LinearUnits.meters;
                            break;
                        case "millimeters":
                        case "millimeter":
                            outPacket10.LinearUnit = LinearUnits.millimeters;
                            break;
                        default:
                            outPacket10.LinearUnit = LinearUnits.unknown;
                            break;
                    }

                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == "1").Select(e => e.Element("Item_2").Value);

                    // A bad count is logged as (1, 2) and becomes 0, so no members are read. A
                    // negative count also skips the loop.
                    outPacket10.NumberOfMembers = ParseInt(value.ElementAtOrDefault(0), 1, 2, badRecords);

                    for (int i = 0; i < outPacket10.NumberOfMembers; i++)
                    {
                        // Each element is built with a reference to this packet and then filled by
                        // LinearMemberDeserialize.
                        SdnfFrameElement iSdnfElem = new SdnfFrameElement(outPacket10);

                        // numberOfRecords is the number of records per member and comes from the
                        // caller. A member without an arc reads six consecutive records: member,
                        // material, geometry, cross-section, offsets and releases. With a stride
                        // of 6, member 0 uses records 2–7 and member 1 uses 8–13. Any other stride
                        // makes members skip or overlap records.
                        int r = 2 + numberOfRecords * i;
                        // isArc is false, so no curve record is expected. If one member throws,
                        // the loop stops, and members already added stay in Members.
                        outPacket10.Members.Add(LinearMemberDeserialize(iSdnfElem, r, packets, false, badRecords));
                    }
                }

            }
            catch
            {
                // Same catch-all report as the header, naming packet 10.
                System.Windows.Forms.MessageBox.Show(Texts.unableReadAllDataFrom + " " + Texts.packet10 + "." + System.Environment.NewLine + Texts.pleaseCheckSdnfFile + ".", Texts.Warning);
            }

            return outPacket10;
        }

        #endregion

        #region Packet 60 Deserialize - Curved Member
        /// <summary>
        /// Packet60Deserialize
        /// </summary>
        /// <param name="xD">XElement</param>
        /// <returns>Packet60</returns>
        public virtual Packet60 Packet60Deserialize(XDocument xD)
        {
            // Same pattern as packet 10, but for curved members.
            Packet60 outPacket60 = new Packet60();
            try
            {
                if (xD != null)
                {
                    // Only Packet elements whose Id text is exactly "60" are read.
                    IEnumerable<XElement> packets = xD.Root.Elements("Packet").Where(el => (string)el.Attribute("Id") == "60");

                    IEnumerable<string> value = packets.Elements("Record")
                                                      .Where(e => e.Attribute("Id").Value == "1")
                                                      .Select(e => e.Element("Item_1").Value);
                    // Same unit mapping as packet 10: exact, case-sensitive matches, and anything
                    // else becomes unknown.
                    string lU = value.ElementAtOrDefault(0);
                    switch (lU)
                    {
                        case "feet":
                        case "foot":
                            outPacket60.LinearUnit = LinearUnits.feet;
                            break;
                        case "inches":
                        case "inch":
                            outPacket60.LinearUnit = LinearUnits.inches;
                            break;
                        case "meters":
                        case "meter":
                            outPacket60.LinearUnit = LinearUnits.meters;
                            break;
                        case "millimeters":
                        case "millimeter":
                            outPacket60.LinearUnit = LinearUnits.millimeters;
                            break;
                        default:
                            outPacket60.LinearUnit = LinearUnits.unknown;
                            break;
                    }

                    value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == "1").Select(e => e.Element("Item_2").Value);
                    // A bad count is logged as (1, 2) and becomes 0, so no members are read.
                    outPacket60.NumberOfMembers = ParseInt(value.ElementAtOrDefault(0), 1, 2, badRecords);

                    for (int i = 0; i < outPacket60.NumberOfMembers; i++)
                    {
                        // Each element is linked to this packet, not to packet 10.
                        SdnfFrameElement iSdnfElem = new SdnfFrameElement(outPacket60);

                        // The stride is fixed at 11 here instead of being passed in. An arc member
                        // reads seven records, rec to rec+6. So member 0 uses records 2–8, member
                        // 1 starts at 13, and records 9–12 are not read by this method.
                        int r = 2 + 11 * i;

                        // isArc is true, so a curve record is read after the material record and
                        // every later record moves down by one.
                        outPacket60.Members.Add(LinearMemberDeserialize(iSdnfElem, r, packets, true, badRecords));
                    }

                }

            }
            catch
            {
                // Catch-all report naming packet 60; members read before the failure are kept.
                System.Windows.Forms.MessageBox.Show(Texts.unableReadAllDataFrom + " " + Texts.packet60 + "." + System.Environment.NewLine + Texts.pleaseCheckSdnfFile + ".", Texts.Warning);
            }

            return outPacket60;
        }

        #endregion

        #region Packet 50 Deserialize - Grid
        /// <summary>
        /// Packet50Deserialize
        /// </summary>
        /// <param name="xD">XElement</param>
        /// <returns>Packet50</returns>
        public virtual Packet50 Packet50Deserialize(XDocument xD)
        {
            // Grid sets and their lines are read from one sequential run of records, with no fixed
            // stride.
            Packet50 outPacket50 = new Packet50();
            try
            {
                if (xD != null)
                {
                    IEnumerable<XElement> packets = xD.Root.Elements("Packet").Where(el => (string)el.Attribute("Id") == "50");
                    IEnumerable<string> value = packets.Elements("Record")
                                                       .Where(e => e.Attribute("Id").Value == "1")
                                                       .Select(e => e.Element("Item_1").Value);
                    // Record 1 Item_1 holds the number of grid sets. A bad value is logged as (1,
                    // 1) and becomes 0, so no sets are read.
                    outPacket50.NumberOfGridSets = ParseInt(value.ElementAtOrDefault(0), 1, 1, badRecords);

                    // recordId moves forward through all sets and lines; starting at 1 makes the
                    // first increment land on record 2.
                    int recordId = 1;

                    for (int g = 0; g < outPacket50.NumberOfGridSets; g++)
                    {
                        // All sets are created first, so the loop below runs over GridSets.Count
                        // instead of the parsed number.
                        outPacket50.GridSets.Add(new GridSet());
                    }

                    // Each set is one header record followed by one record per grid line. With two
                    // sets of 3 and 2 lines: set 0 header at record 2, lines at 3–5; set 1 header
                    // at 6, lines at 7–8. A wrong line count moves every later read.
                    for (int g = 0; g < outPacket50.GridSets.Count; g++)
                    {
                        recordId++;

                        value = packets.Elements("Record")
                                       .Where(e => e.Attribute("Id").Value == recordId.ToString())
                                       .Select(e => e.Element("Item_1").Value);

                        // The header record gives the set number (Item_1), the line count (Item_2)
                        // and the description (Item_3).
                        outPacket50.GridSets[g].GridSetNumber = ParseInt(value.ElementAtOrDefault(0), recordId, 1, badRecords);

                        value = packets.Elements("Record")
                                       .Where(e => e.Attribute("Id").Value == recordId.ToString())
                                       .Select(e => e.Element("Item_2").Value);

                        // A bad line count becomes 0, so the next set's header is read from the
                        // very next record.
                        outPacket50.GridSets[g].NumberOfGridLines = ParseInt(value.ElementAtOrDefault(0), recordId, 2, badRecords);

                        value = packets.Elements("Record")
                                      .Where(e => e.Attribute("Id").Value == recordId.ToString())
                                      .Select(e => e.Element("Item_3").Value);

                        // The description is kept as given, with no length cap, and is null if the
                        // record is missing.
                        outPacket50.GridSets[g].GridSetDescription = value.ElementAtOrDefault(0);

                        // grids

                        for (int i = 0; i < outPacket50.GridSets[g].NumberOfGridLines; i++)
                        {
                            // Placeholder lines are added first and filled by the loop below, the
                            // same way as the sets.
                            outPacket50.GridSets[g].GridElements.Add(new GridElement());
                        }

                        for (int i = 0; i < outPacket50.GridSets[g].GridElements.Count; i++)
                        {
                            // Each grid line uses exactly one record.
                            recordId++;

                            value = packets.Elements("Record")
                                          .Where(e => e.Attribute("Id").Value == recordId.ToString())
                                          .Select(e => e.Element("Item_1").Value);

                            // If the record is missing, the label is null, and each coordinate
                            // parse below logs a bad cell and stores 0 instead of throwing.
                            outPacket50.GridSets[g].GridElements[i].GridLabel = value.ElementAtOrDefault(0);

                            value = packets.Elements("Record")
                                          .Where(e => e.Attribute("Id").Value == recordId.ToString())
                                          .Select(e => e.Element("Item_2").Value);

                            // The start point comes from Items 2–4 and the end point from Items
                            // 5–7, each logged against its own item number if it fails.
                            outPacket50.GridSets[g].GridElements[i].StartCoordiantes.x = ParseDouble(value.ElementAtOrDefault(0), recordId, 2, badRecords);

                            value = packets.Elements("Record")
                                          .Where(e => e.Attribute("Id").Value == recordId.ToString())
                                          .Select(e => e.Element("Item_3").Value);
                            outPacket50.GridSets[g].GridElements[i].StartCoordiantes.y = ParseDouble(value.ElementAtOrDefault(0), recordId, 3, badRecords);

                            value = packets.Elements("Record")
                                          .Where(e => e.Attribute("Id").Value == recordId.ToString())
                                          .Select(e => e.Element("Item_4").Value);
                            outPacket50.GridSets[g].GridElements[i].StartCoordiantes.z = ParseDouble(value.ElementAtOrDefault(0), recordId, 4, badRecords);

                            value = packets.Elements("Record")
                                          .Where(e => e.Attribute("Id").Value == recordId.ToString())
                                          .Select(e => e.Element("Item_5").Value);

                            outPacket50.GridSets[g].GridElements[i].EndCoordiantes.x = ParseDouble(value.ElementAtOrDefault(0), recordId, 5, badRecords);

                            value = packets.Elements("Record")
                                          .Where(e => e.Attribute("Id").Value == recordId.ToString())
                                          .Select(e => e.Element("Item_6").Value);
                            outPacket50.GridSets[g].GridElements[i].EndCoordiantes.y = ParseDouble(value.ElementAtOrDefault(0), recordId, 6, badRecords);

                            value = packets.Elements("Record")
                                          .Where(e => e.Attribute("Id").Value == recordId.ToString())
                                          .Select(e => e.Element("Item_7").Value);
                            outPacket50.GridSets[g].GridElements[i].EndCoordiantes.z = ParseDouble(value.ElementAtOrDefault(0), recordId, 7, badRecords);
                        }
                    }
                }
            }
            catch
            {
                // Catch-all report naming packet 50; sets and lines already filled are kept.
                System.Windows.Forms.MessageBox.Show(Texts.unableReadAllDataFrom + " " + Texts.packet50 + "." + System.Environment.NewLine + Texts.pleaseCheckSdnfFile + ".", Texts.Warning);
            }

            return outPacket50;
        }

        #endregion

        #region Common member Description for Packet 10 and 60 Deserialize - Curved Member

        /// <summary>
        /// LinearMemberDeserialize
        /// </summary>
        /// <param name="element"></param>
        /// <param name="rec"></param>
        /// <param name="packets">IEnumerable<XElement></param>
        /// <param name="isArc"></param>
        /// <param name="badRecords"></param>
        /// <returns></returns>
        private SdnfFrameElement LinearMemberDeserialize(SdnfFrameElement element, int rec, IEnumerable<XElement> packets, bool isArc, List<KeyValuePair<int, int>> badRecords)
        {
            // Fills and returns the element passed in, reading consecutive records from rec:
            // member, material, curve (only when isArc), geometry, cross-section, offsets and
            // releases. That is six records, or seven for an arc. The next record number is not
            // returned, so callers must place members by stride. Exceptions are not caught here;
            // they end the caller's whole packet.
            int recordId = rec;

            // Must be set before the IsArc test below, which decides whether the curve record is
            // read.
            element.IsArc = isArc;

            IEnumerable<string> value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString())
                                             .Select(e => e.Element("Item_5").Value);

            string eType = value.ElementAtOrDefault(0);

            // The type text is in Item_5. "(Arc)" forms of beam, brace and column map to the same
            // types as the plain words; HBrace and VBrace have no arc form. Unknown text, or null
            // from a missing record, becomes brace. This type is provisional and is replaced by
            // LinearMemberVaidation at the end.
            switch (eType)
            {
                case "beam":
                case "beam(Arc)":
                    element.Rec1.Type = LinearMemberType.beam;
                    break;
                case "brace":
                case "brace(Arc)":
                    element.Rec1.Type = LinearMemberType.brace;
                    break;
                case "column":
                case "column(Arc)":
                    element.Rec1.Type = LinearMemberType.column;
                    break;
                case "HBrace":
                    element.Rec1.Type = LinearMemberType.HBrace;
                    break;
                case "VBrace":
                    element.Rec1.Type = LinearMemberType.VBrace;
                    break;
                default:
                    element.Rec1.Type = LinearMemberType.brace;
                    break;
            }

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_1").Value);
            // The member id from Item_1 is kept as text, with no cap, and is null if the record is
            // missing.
            element.Rec1.MemberId = value.ElementAtOrDefault(0);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_2").Value);
            // Items 2–4 are integers; failures are logged with this record number and their item
            // number.
            element.Rec1.CardinalPoint = ParseInt(value.ElementAtOrDefault(0), recordId, 2, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_3").Value);
            element.Rec1.Status = ParseInt(value.ElementAtOrDefault(0), recordId, 3, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_4").Value);
            element.Rec1.MemberClass = ParseInt(value.ElementAtOrDefault(0), recordId, 4, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_6").Value);
            // The piece mark in Item_6 is text. The revision in Item_7 is not clamped, unlike the
            // header's revision.
            element.Rec1.PieceMark = value.ElementAtOrDefault(0);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_7").Value);
            element.Rec1.RevisionNumber = ParseInt(value.ElementAtOrDefault(0), recordId, 7, badRecords);

            // Moves to the material record.
            recordId++;

            // Material Specification Record

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_1").Value);
            // An empty section name becomes "unnamed". Null, from a missing record, is not
            // replaced here.
            element.Rec2.SectionSize = value.ElementAtOrDefault(0);
            if (element.Rec2.SectionSize == string.Empty)
            {
                element.Rec2.SectionSize = "unnamed";
            }

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_2").Value);
            element.Rec2.Grade = value.ElementAtOrDefault(0);
            // An empty grade becomes "unnamed" before backslashes are stripped.
            if (element.Rec2.Grade == string.Empty)
            {
                element.Rec2.Grade = "unnamed";
            }
            // Removes every backslash character, so A\572 becomes A572. A null grade throws here
            // and stops the caller's packet.
            element.Rec2.Grade = element.Rec2.Grade.Replace("\\", "");
            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_3").Value);
            // Rotation is read as a double from Item_3.
            element.Rec2.Rotation = ParseDouble(value.ElementAtOrDefault(0), recordId, 3, badRecords);

            // Only curved members have this record, and its presence moves every following record
            // down by one.
            if (element.IsArc)
            {
                recordId++;

                // Curve Definition Record
                value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_1").Value);
                // The arc centre comes from Items 1–3, the start angle from Item 4, the sweep from
                // Item 5 and the plane normal from Items 6–8, all stored as parsed with no unit
                // conversion.
                element.Rec3.CenterOfArc.x = ParseDouble(value.ElementAtOrDefault(0), recordId, 1, badRecords);

                value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_2").Value);
                element.Rec3.CenterOfArc.y = ParseDouble(value.ElementAtOrDefault(0), recordId, 2, badRecords);

                value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_3").Value);
                element.Rec3.CenterOfArc.z = ParseDouble(value.ElementAtOrDefault(0), recordId, 3, badRecords);

                value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_4").Value);
                element.Rec3.StartAngle = ParseDouble(value.ElementAtOrDefault(0), recordId, 4, badRecords);

                value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_5").Value);
                element.Rec3.Sweep = ParseDouble(value.ElementAtOrDefault(0), recordId, 5, badRecords);
                
                value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_6").Value);
                element.Rec3.ArcPlaneNormal.x = ParseDouble(value.ElementAtOrDefault(0), recordId, 6, badRecords);

                value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_7").Value);
                element.Rec3.ArcPlaneNormal.y = ParseDouble(value.ElementAtOrDefault(0), recordId, 7, badRecords);

                value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_8").Value);
                element.Rec3.ArcPlaneNormal.z = ParseDouble(value.ElementAtOrDefault(0), recordId, 8, badRecords);

            }

            // Geometry record: orientation vector in Items 1–3, start point in 4–6, end point in
            // 7–9. The start and end values are what LinearMemberVaidation compares.
            recordId++;

            // main frame Element Geometry for Beam\panel Elements

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_1").Value);
            element.Rec4.OrientationVector.x = ParseDouble(value.ElementAtOrDefault(0), recordId, 1, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_2").Value);
            element.Rec4.OrientationVector.y = ParseDouble(value.ElementAtOrDefault(0), recordId, 2, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_3").Value);
            element.Rec4.OrientationVector.z = ParseDouble(value.ElementAtOrDefault(0), recordId, 3, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_4").Value);
            element.Rec4.StartCoordinates.x = ParseDouble(value.ElementAtOrDefault(0), recordId, 4, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_5").Value);
            element.Rec4.StartCoordinates.y = ParseDouble(value.ElementAtOrDefault(0), recordId, 5, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_6").Value);
            element.Rec4.StartCoordinates.z = ParseDouble(value.ElementAtOrDefault(0), recordId, 6, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_7").Value);
            element.Rec4.EndCoordinates.x = ParseDouble(value.ElementAtOrDefault(0), recordId, 7, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_8").Value);
            element.Rec4.EndCoordinates.y = ParseDouble(value.ElementAtOrDefault(0), recordId, 8, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_9").Value);
            element.Rec4.EndCoordinates.z = ParseDouble(value.ElementAtOrDefault(0), recordId, 9, badRecords);

            recordId++;

            // Cross-Section record (perpendicular bisecting plane)

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_1").Value);
            // The cross-section record holds only two offsets, in Items 1 and 2.
            element.Rec5.XCrossSectionOffset = ParseDouble(value.ElementAtOrDefault(0), recordId, 1, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_2").Value);
            element.Rec5.YCrossSectionOffset = ParseDouble(value.ElementAtOrDefault(0), recordId, 2, badRecords);

            // One record holds both end offsets: start in Items 1–3 and end in Items 4–6.
            recordId++;

            // Start Offset

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_1").Value);
            element.Rec6.StartOffset.x = ParseDouble(value.ElementAtOrDefault(0), recordId, 1, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_2").Value);
            element.Rec6.StartOffset.y = ParseDouble(value.ElementAtOrDefault(0), recordId, 2, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_3").Value);
            element.Rec6.StartOffset.z = ParseDouble(value.ElementAtOrDefault(0), recordId, 3, badRecords);

            // End offset

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_4").Value);
            element.Rec6.EndOffset.x = ParseDouble(value.ElementAtOrDefault(0), recordId, 4, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_5").Value);
            element.Rec6.EndOffset.y = ParseDouble(value.ElementAtOrDefault(0), recordId, 5, badRecords);

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_6").Value);
            element.Rec6.EndOffset.z = ParseDouble(value.ElementAtOrDefault(0), recordId, 6, badRecords);

            // The release record holds twelve flags.
            recordId++;

            // DOF 
            // end1

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_1").Value);
            // Each flag is trimmed and compared as text: only exactly "1" gives Release.Y, while
            // "0", "1.0", "yes" or empty give Release.N. These flags do not go through ParseInt,
            // so nothing is logged, and a missing record or item throws. End1 uses Items 1–3,
            // End1R 4–6, End2 7–9 and End2R 10–12.
            element.Rec7.End1.X = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_2").Value);
            element.Rec7.End1.Y = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_3").Value);
            element.Rec7.End1.Z = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_4").Value);
            element.Rec7.End1R.X = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_5").Value);
            element.Rec7.End1R.Y = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_6").Value);
            element.Rec7.End1R.Z = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            // end2

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_7").Value);
            element.Rec7.End2.X = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_8").Value);
            element.Rec7.End2.Y = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_9").Value);
            element.Rec7.End2.Z = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_10").Value);
            element.Rec7.End2R.X = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_11").Value);
            element.Rec7.End2R.Y = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            value = packets.Elements("Record").Where(e => e.Attribute("Id").Value == recordId.ToString()).Select(e => e.Element("Item_12").Value);
            element.Rec7.End2R.Z = value.ElementAtOrDefault(0).Trim() == "1" ? Release.Y : Release.N;

            // Must run after the geometry record is read. Called with all coordinates still 0,
            // every member would come out as a column, or as a beam when its type was column.
            element.Rec1.Type = LinearMemberVaidation(element);
            
            return element;
        }

        /// <summary>
        ///  in packet 60 members are 'beam'/'column' and the location of the member should verify if the elemnt is column or beam
        ///  but in packet 10, header, all members are 'beam'
        /// </summary>
        /// <param name="frameElement">SdnfFrameElement the member to be verify if it is beam or column</param>
        /// <returns>LinearMemberType enum for if the member is beam or column or any othe type</returns>
        public LinearMemberType LinearMemberVaidation(SdnfFrameElement frameElement)
        {
            // This starting value is always overwritten by one of the branches below.
            LinearMemberType m = LinearMemberType.beam;
            // A member read as column stays a column only if its end z values differ, sloped ones
            // included. (0,0,0)–(2,0,0) becomes beam; (0,0,0)–(1,0,4) stays column.
            if (frameElement.Rec1.Type == LinearMemberType.column)
            {
                if (Common.Geometry.REXGeomUtilityBase.IsEqual(frameElement.Rec4.StartCoordinates.z, frameElement.Rec4.EndCoordinates.z))
                {
                    m = LinearMemberType.beam;
                }
                else
                {
                    m = LinearMemberType.column;
                }
            }
            else
            {
                // For any other type, equal x and y (vertical, or zero length) gives column;
                // otherwise equal z gives beam; otherwise the type read is kept. A brace
                // (0,0,0)–(0,0,3) becomes column, an HBrace (0,0,2)–(5,0,2) becomes beam, and a
                // brace (0,0,0)–(4,0,3) stays brace. Equality uses REXGeomUtilityBase.IsEqual.
                if (Common.Geometry.REXGeomUtilityBase.IsEqual(frameElement.Rec4.StartCoordinates.x, frameElement.Rec4.EndCoordinates.x) && Common.Geometry.REXGeomUtilityBase.IsEqual(frameElement.Rec4.StartCoordinates.y, frameElement.Rec4.EndCoordinates.y))
                {
                    m = LinearMemberType.column;
                }
                else if (Common.Geometry.REXGeomUtilityBase.IsEqual(frameElement.Rec4.StartCoordinates.z, frameElement.Rec4.EndCoordinates.z))
                {
                    m = LinearMemberType.beam;
                }
                else
                {
                    // Reached only for members that change in z and also in x or y, so beam,
                    // brace, HBrace or VBrace is kept as read.
                    m = frameElement.Rec1.Type;
                }
            }
            return m;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets whether or not the the importer is able to execute
        /// </summary>
        public virtual bool CanRun
        {
            get
            {
                // Always true in this class; it is virtual so a derived reader can report
                // otherwise.
                return true;
            }
        }

        /// <summary>
        /// Gets or Sets the path to the xsdnf file
        /// </summary>
        public virtual string XSdnfFilePath
        {
            get
            {
                return _XSdnfFilePath;
            }

            set
            {
                // The check only skips assigning an equal value, which has no other effect. The
                // deserialize methods above work on the XDocument passed to them, not on this
                // path.
                if (_XSdnfFilePath != value)
                {
                    _XSdnfFilePath = value;
                }
            }
        }


        #endregion
    }
}
