/*
 * Turns SDNF text into an XDocument. Parse checks that the file exists, reads it whole, converts
 * it with SdnfToXSdnf and parses the resulting XML string. The converter walks the lines and
 * groups them under one Packet element per "Packet N" header. Every other line becomes a Record,
 * and data lines are split into numbered Item elements. Lines before the first header go into a
 * Packet with Id 0, which is removed if it stays empty.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace REX.ImportExport.Sdnf.DB
{
    public class SdnfToXSdnfParse
    {
        private string _SourceFilePath;


        /// <summary>
        /// Any failure in reading, converting or parsing is swallowed by the catch, so the caller
        /// gets an empty document rather than an exception.
        /// </summary>
        public XDocument Parse(string sourceFilePath)
        {
            SourceFilePath = sourceFilePath;
            XDocument xDoc = new XDocument();
            try
            {
                if (CanRun)
                {
                    string fileValue = System.IO.File.ReadAllText(sourceFilePath);
                    xDoc = XDocument.Parse(SdnfToXSdnf(fileValue));
                }
            }
            catch
            {
            }
            return xDoc;
        }

        protected virtual string SdnfToXSdnf(string value)
        {
            Regex reId = new Regex("^Packet (?<Id>[0-9]+)");
            string strReplacePacket = "<Packet Id=\"{0}\">";
            string strPacketEnd = "</Packet>";
            Regex comment = new Regex("#.*");
            string strReplaceSingleLine = " <Comment>{0}</Comment> ";
            Regex whiteSpace = new Regex("^\\s*$");
            string strReplaceSpace = " {0}  ";
            // The spaces around each | are literal, so every token must have blanks on both sides,
            // and those blanks become part of Match.Value.
            Regex valueItem = new Regex("(?<Value>\"[\\S]*[\\s]*[^\"]*\") | (?<Value>[a-zA-Z]+[']*[.]?[\\d]* ) | (?<Value>[\\-]?[\\d]*.[\\d]+e?E?[\\-]?[\\d]* ) | (?<Value>[\\-]?[\\d]+[']* )");
            string strReplaceNumber = "<Item_{1}>{0}</Item_{1}>";
            // Counts records within the current packet: it starts at 0 for lines before any header
            // and at 1 after each header.
            int recordId = 0;
            string strTagTXSDNF = "<Record Id=\"{0}\">{1}</Record>";
            string strModValue = string.Empty;
            string strSubVal = string.Empty;

            System.IO.StringReader reader = new System.IO.StringReader(value);
            StringBuilder stringBuilder = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + Environment.NewLine);

            stringBuilder.AppendLine("<Packets>");
            stringBuilder.AppendLine(string.Format(strReplacePacket, 0));

            string line = reader.ReadLine();
            while (line != null)
            {
                strSubVal = string.Empty;
                int itemNumber = 1;
                line = line.Trim();
                line = line.Replace('&', '_');
                Match m = reId.Match(line);
                if (m.Success)
                {
                    // The first header closes the Id 0 packet opened above.
                    stringBuilder.AppendLine(strPacketEnd);
                    stringBuilder.AppendLine(string.Format(strReplacePacket, m.Groups["Id"]));
                    recordId = 1;
                }
                else
                {
                    // Tripling the spaces and padding the line leave each token enough blanks
                    // after a neighbouring match has consumed some.
                    line = line.Replace(" ", "   ");
                    line = string.Format(strReplaceSpace, line);

                    MatchCollection matchComments = comment.Matches(line);

                    // The pattern runs to the end of the line, so there is at most one match.
                    foreach (Match match in matchComments)
                    {
                        string s_comment = line.Substring(line.IndexOf('#'));
                        line = line.Replace(s_comment, string.Format(strReplaceSingleLine, s_comment));
                        recordId--;
                    }

                    MatchCollection matchesSpace = whiteSpace.Matches(line);
                    foreach (Match match in matchesSpace)
                    {
                        line = line.Replace(line, string.Empty);
                        // Comment and blank lines lower the counter, and the increment after
                        // writing raises it again, so they take the Id of the next data record
                        // without advancing it.
                        recordId--;
                    }
                    // Text that no alternative matches is dropped. For example, "beam 12" becomes
                    // " beam   12  ", which yields the matches " beam  " and " 12  " as Item_1 and
                    // Item_2.
                    if (!line.Contains("<Comment>") || !line.Contains("</Comment>"))
                    {
                        MatchCollection valueMatches = valueItem.Matches(line);
                        foreach (Match valueMatch in valueMatches)
                        {
                            strModValue = valueMatch.Value;
                            strSubVal += strModValue.Replace(strModValue, string.Format(strReplaceNumber, strModValue, itemNumber));
                            itemNumber++;
                        }
                        line = strSubVal;
                    }
                    // Each " <" pass removes only one of two blanks before a tag, so it runs
                    // twice: "<Item_1> beam  </Item_1>" ends as "<Item_1>beam</Item_1>".
                    line = line.Replace("%", "");
                    line = line.Replace("$", "");
                    line = line.Replace("   ", " ");
                    line = line.Replace("\" ", "");
                    line = line.Replace(" \"", "");
                    line = line.Replace("> ", ">");
                    line = line.Replace(" <", "<");

                    line = line.Replace(" <", "<");
                    line = line.Replace("\"", "");


                    line = line.Trim();

                    stringBuilder.AppendLine(string.Format(strTagTXSDNF, recordId, line));
                    recordId++;
                }
                line = reader.ReadLine();
            }
            stringBuilder.AppendLine(strPacketEnd);
            stringBuilder.AppendLine("</Packets>");
            // Removes the Id 0 packet when no record came before the first header.
            stringBuilder.Replace(string.Format(strReplacePacket, 0) + Environment.NewLine + strPacketEnd + Environment.NewLine, null);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Calls are kept only in DEBUG builds, and the desktop sample file is overwritten only if
        /// it already exists.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void WriteXML(string value)
        {
            string xmlPath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop), @"_samples\a_xml.xml");

            if (System.IO.File.Exists(xmlPath))
            {
                System.IO.File.WriteAllText(xmlPath, value);
            }
        }


        public virtual bool CanRun
        {
            get { return System.IO.File.Exists(SourceFilePath); }
        }

        public virtual string SourceFilePath
        {
            get
            {
                return _SourceFilePath;
            }
            set
            {
                if (_SourceFilePath != value)
                {
                    _SourceFilePath = value;
                }
            }
        }
    }
}
