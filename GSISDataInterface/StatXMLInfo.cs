/*
 * Reads a cumulative statistics XML document from a GSISFile's contents and exposes a snapshot of
 * the game state as string properties. The constructor runs ParseStatXML, which fills fields from
 * the header, score and timeout nodes and from the last play element. A property stays null when
 * its node is absent and becomes an empty string when only its attribute is absent. ParseQuarter
 * turns the phase text into a short label, and the separate Global class holds a static test-mode
 * flag.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;

namespace GSISDataInterface
{
    public class StatXMLInfo
    {
        public string FileNumber { get; set; }
        public string GameClock { get; set; }
        public string Quarter { get; set; }
        public string Down { get; set; }
        public string Distance { get; set; }
        public string YardLine { get; set; }
        public string PossessionTeam { get; set; }
        public string HomeScore { get; set; }
        public string VisitorScore { get; set; }
        public string VisitingTeamTimeoutsRemaining { get; set; }
        public string HomeTeamTimeoutsRemaining { get; set; }
        public string PlayDescription { get; set; }

        public string HomeClubCode { get; set; }
        public string VisitorClubCode { get; set; }

        public string Season { get; set; }
        public string SeasonType { get; set; }
        public string Week { get; set; }
        public string GameDate { get; set; }
        public string GameKey { get; set; }

        public string Home { get; set; }
        public string Visitor { get; set; }
        /// <summary>
        /// Parsing happens inside the constructor, so an XmlException from malformed contents
        /// surfaces here, and no half-built object is returned.
        /// </summary>
        public StatXMLInfo(GSISFile file)
        {
            ParseStatXML(file);
        }

        /// <summary>
        /// Maps phase text to a label. "pregame" gives PRE, "final overtime" gives FINAL OT, other
        /// text starting with "final" gives FINAL, "halftime" gives HALF, and any other non-numeric
        /// text is returned uppercased. Numbers above 4 become overtime periods: "5" gives OT1 and
        /// "6" gives OT2.
        /// </summary>
        protected string ParseQuarter(string phase)
        {
            try
            {
                if (string.IsNullOrEmpty(phase))
                    return string.Empty;

                phase = phase.ToLower();

                if (!Regex.IsMatch(phase, @"^\d"))
                {
                    if (phase.StartsWith("pre"))
                        return "PRE";

                    if (phase.StartsWith("final"))
                        if (phase.Equals("final overtime"))
                            return "FINAL OT";
                        else
                            return "FINAL";

                    if (phase.Equals("halftime"))
                        return "HALF";

                    return phase.ToUpper();
                }

                // Text such as "2nd" passes the leading-digit test but fails int.Parse here, so
                // the catch below returns an empty string.
                int phasenumber = int.Parse(phase);
                if (phasenumber > 4)
                {
                    return $"OT{(phasenumber - 4)}";
                }

                return phase;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }


        /* Parse the Statistic XML looking for a couple of key pieces of info */
        protected void ParseStatXML(GSISFile file)
        {
            //CumulativeStatisticsFile
            var doc = new XmlDocument();
            // With no resolver, external references in the document are not fetched while it
            // loads.
            doc.XmlResolver = null;
            doc.Load(new System.IO.StringReader(file.Contents));

            XmlNode node = doc.SelectSingleNode("CumulativeStatisticsFile/CumeStatHeader");

            if (node != null)
            {
                FileNumber = GetAttrVal(node, "FileNumber");
                GameClock = GetAttrVal(node, "GameClock");
                Quarter = ParseQuarter( GetAttrVal(node, "Phase") );
                Down = GetAttrVal(node, "Down");
                // Keeps only the first run of digits, so "1st" gives "1", and text without digits
                // gives an empty string.
                Down = Regex.Match(Down, @"\d+").Value;     // "1st" -> 1
                Distance = GetAttrVal(node, "Distance");
                YardLine = GetAttrVal(node, "YardLine");
                PossessionTeam = GetAttrVal(node, "PossessionTeam");
                HomeScore = GetAttrVal(node, "HomeScore");
                VisitorScore = GetAttrVal(node, "VisitorScore");

                HomeClubCode = GetAttrVal(node, "HomeClubCode");
                VisitorClubCode = GetAttrVal(node, "VisitorClubCode");

                Season = GetAttrVal(node, "Season");
                SeasonType = GetAttrVal(node, "SeasonType");
                Week = GetAttrVal(node, "Week");
                GameDate = GetAttrVal(node, "Game_Date");
                GameKey = GetAttrVal(node, "GameKey");

            }

            node = doc.SelectSingleNode("CumulativeStatisticsFile/Score");
            if (node != null)
            {
                Home = GetAttrVal(node, "HomeTeam");
                Visitor = GetAttrVal(node, "VisitingTeam");
            }

            node = doc.SelectSingleNode("CumulativeStatisticsFile/TIMEOUT");
            if (node != null)
            {
                VisitingTeamTimeoutsRemaining = GetAttrVal(node, "VisitingTeamTimeoutsRemaining");
                HomeTeamTimeoutsRemaining = GetAttrVal(node, "HomeTeamTimeoutsRemaining");
            }


            // get the last play description
            var plays = doc.SelectNodes("CumulativeStatisticsFile/Play");
            // Nodes come back in document order, so the last index holds the most recent play.
            if (plays != null && plays.Count > 0)
            {
                PlayDescription = GetAttrVal(plays[plays.Count - 1], "PlayDescription");
            }
        }

        /// <summary>
        /// Returns an empty string when the attribute is missing, so callers never get null from a
        /// node that exists.
        /// </summary>
        private static String GetAttrVal(XmlNode node, String name)
        {
            XmlAttribute attr = node.Attributes[name];
            return attr == null ? "" : attr.Value;
        }
    }


    public static class Global
    {

        /// <summary>
        /// Static, so one value is shared by every caller in the process.
        /// </summary>
        public static bool TestMode { get; set; }
    }
}
