/*
 * Keeps one session's mutable state as public properties: the constructor gives every property a
 * starting value, and SetData later swaps in new result and log lists and restamps the time.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    /// <summary>
    /// Session untuk tiap lingkungan jalankah aplikasi
    /// </summary>
    public class AppSession
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string LastProcess { get; set; }
        public string SearchKeyword { get; set; }
        public string Category { get; set; }
        public int TargetLimit { get; set; }
        public bool IsDebug { get; set; }
        public bool IsLoadImage { get; set; }
        public int Page { get; set; }
        public int ScrollKe { get; set; }
        public bool IsProcessing { get; set; }
        public bool IsStopScroll { get; set; }
        public AppSettings Cfg { get; set; }

        public List<LeadTarget> Targets { get; set; }
        public List<Lead> Results { get; set; }
        public List<Log> Logs { get; set; }

        public List<string> ListIds { get; set; }
        public List<string> ListIdsStr { get; set; }
        public int JmlInsert { get; set; }
        public int JmlUpdate { get; set; }
        public int JmlIgnored { get; set; }
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Only code, name and cfg come from the caller. Every other property starts at a fixed
        /// default, so a fresh session has empty text, all flags false and zeroed counters.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;

            LastProcess = "";
            SearchKeyword = "";
            Category = "";
            TargetLimit = 10;
            IsDebug = false;
            IsLoadImage = false;
            // Page and ScrollKe count from 1, not 0.
            Page = 1;
            ScrollKe = 1;
            IsProcessing = false;
            IsStopScroll = false;

            Cfg = cfg;

            // The lists start empty rather than null, so callers can add to them at once. SetData
            // is the only method here that replaces them.
            Targets = new List<LeadTarget>();
            Results = new List<Lead>();
            Logs = new List<Log>();

            ListIds = new List<string>();
            ListIdsStr = new List<string>();
            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;
            // Uses UTC, and SetData restamps it the same way, so both times compare directly.
            LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Method untuk setData
        /// </summary>
        /// <param name="results"></param>
        /// <param name="logs"></param>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            // The lists are stored as given, not copied, so later changes the caller makes to them
            // show up here. A null argument is stored as null.
            this.Results = results;
            this.Logs = logs;

            LastUpdate = DateTime.UtcNow;
        }
    }
}
