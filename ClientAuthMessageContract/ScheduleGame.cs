/*
 * Describes one scheduled game: its season, week, game key and date, plus the home and visiting
 * team keys and club codes.
 */
using System;

namespace ClientAuthMessageContract
{
    public class ScheduleGame
    {
        public int Season { get; set; }
        public string SeasonType { get; set; }
        public int Week { get; set; }
        public int GameKey { get; set; }
        /// <summary>
        /// GameDate is a DateTime, but GameDay and StartTime stay strings, so nothing here parses
        /// or checks them.
        /// </summary>
        public DateTime GameDate { get; set; }
        public string GameDay { get; set; }
        public string StartTime { get; set; }

        public int HomeTeamKey { get; set; }

        public string HomeClubCode { get; set; }

        public int VisitTeamKey { get; set; }

        public string VisitClubCode { get; set; }

        public string ScheduleStatus { get; set; }
    } // End - ScheduleGame class
}
