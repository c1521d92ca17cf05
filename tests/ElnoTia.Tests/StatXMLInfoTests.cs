/*
 * Checks how StatXMLInfo turns a cumulative statistics document into scoreboard strings. Parse
 * wraps each fragment in the root element, so each test writes only the child elements it needs.
 * The cases cover a full header, the mapping from Phase to a quarter label, and what is left when
 * elements or attributes are absent.
 */
using GSISDataInterface;
using Xunit;

namespace ElnoTia.Tests
{
    public class StatXMLInfoTests
    {
        private static StatXMLInfo Parse(string body)
        {
            return new StatXMLInfo(new GSISFile { Contents = "<CumulativeStatisticsFile>" + body + "</CumulativeStatisticsFile>" });
        }

        [Fact]
        public void ReadsTheScoreboardFields()
        {
            var info = Parse("<CumeStatHeader FileNumber=\"7\" GameClock=\"12:34\" Phase=\"2\" Down=\"3rd\" Distance=\"4\""
                + " YardLine=\"DAL 40\" PossessionTeam=\"DAL\" HomeScore=\"10\" VisitorScore=\"7\" HomeClubCode=\"DAL\""
                + " VisitorClubCode=\"NYG\" Season=\"2026\" SeasonType=\"REG\" Week=\"3\" Game_Date=\"09/20/2026\" GameKey=\"123\" />"
                + "<Score HomeTeam=\"Cowboys\" VisitingTeam=\"Giants\" />"
                + "<TIMEOUT VisitingTeamTimeoutsRemaining=\"2\" HomeTeamTimeoutsRemaining=\"3\" />"
                + "<Play PlayDescription=\"first play\" /><Play PlayDescription=\"last play\" />");

            Assert.Equal("7", info.FileNumber);
            Assert.Equal("12:34", info.GameClock);
            // Phase "2" passes through unchanged as Quarter.
            Assert.Equal("2", info.Quarter);
            // Down "3rd" is stored as "3", with the ordinal suffix dropped.
            Assert.Equal("3", info.Down);
            Assert.Equal("4", info.Distance);
            Assert.Equal("DAL 40", info.YardLine);
            Assert.Equal("DAL", info.PossessionTeam);
            Assert.Equal("10", info.HomeScore);
            Assert.Equal("7", info.VisitorScore);
            Assert.Equal("DAL", info.HomeClubCode);
            Assert.Equal("NYG", info.VisitorClubCode);
            Assert.Equal("2026", info.Season);
            Assert.Equal("REG", info.SeasonType);
            Assert.Equal("3", info.Week);
            Assert.Equal("09/20/2026", info.GameDate);
            Assert.Equal("123", info.GameKey);
            Assert.Equal("Cowboys", info.Home);
            Assert.Equal("Giants", info.Visitor);
            Assert.Equal("2", info.VisitingTeamTimeoutsRemaining);
            Assert.Equal("3", info.HomeTeamTimeoutsRemaining);
            // With two Play elements, the last one's description wins.
            Assert.Equal("last play", info.PlayDescription);
        }

        /// <summary>
        /// Phases 5 and 6 become overtime labels (OT1, OT2), and named phases map to short
        /// upper-case labels. An unmatched value such as "3rd" gives an empty string, not the raw
        /// text.
        /// </summary>
        [Theory]
        [InlineData("5", "OT1")]
        [InlineData("6", "OT2")]
        [InlineData("Final", "FINAL")]
        [InlineData("Final Overtime", "FINAL OT")]
        [InlineData("Halftime", "HALF")]
        [InlineData("Pregame", "PRE")]
        [InlineData("Suspended", "SUSPENDED")]
        [InlineData("3rd", "")]
        public void PhaseBecomesTheQuarterLabel(string phase, string quarter)
        {
            Assert.Equal(quarter, Parse("<CumeStatHeader Phase=\"" + phase + "\" />").Quarter);
        }

        [Fact]
        public void MissingHeaderLeavesItsFieldsUnsetAndMissingAttributesEmpty()
        {
            // Without a header element its fields stay null, and with no Play element
            // PlayDescription stays null. A Score element that lacks VisitingTeam gives ""
            // instead.
            var info = Parse("<Score HomeTeam=\"Cowboys\" />");
            Assert.Null(info.FileNumber);
            Assert.Null(info.Quarter);
            Assert.Null(info.Down);
            Assert.Equal("Cowboys", info.Home);
            Assert.Equal("", info.Visitor);
            Assert.Null(info.PlayDescription);

            // A Down value with no digits, such as "goal", becomes an empty string.
            Assert.Equal("", Parse("<CumeStatHeader Down=\"goal\" />").Down);
        }
    }
}
