/*
 * Describes a match between two teams, with its kick-off time, scores and league, and sorts its
 * free-text Status into not started, finished or in progress. The three flags are worked out from
 * Status on each read, so changing Status changes them at once.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CupMaster.Entities
{
    public class Fixture : CommonClass
    {
        public Nullable<DateTime> Match { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// When serialized with Json.NET, a null team or league is left out of the output instead
        /// of being written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore )] public virtual Team TeamAway { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore )]  public virtual Team TeamHome { get; set; }
        public int ScoreHome { get; set; }
        public int ScoreAway { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore )] public string League { get; set; }
        #region Filtros
        readonly List<string> notStartedFilter = new List<string>(new[] { "Not started", "Postponed" });
        /// <summary>
        /// Uses an exact, case-sensitive match, so "Postponed" counts as not started but "not
        /// started" in lower case does not.
        /// </summary>
        public bool IsNotStarted { get { return notStartedFilter.Contains(Status); } }

        readonly List<string> finishedFilter = new List<string>(new[] { "Finished", "Finished AET", "Finished AP", "Finished AGG", "Finished ASG", "Finished OT", "Finished AEI", "Finished after awarded win"  });
        public bool IsFinished { get { return finishedFilter.Contains(Status); } }

        /// <summary>
        /// Any status outside both lists, null included, counts as active; for example, "1st half"
        /// gives true.
        /// </summary>
        public bool IsActive { get { return !IsNotStarted && !IsFinished; } }

        #endregion
    }
}
