/*
 * Holds reply and request types that carry HTTP results, token results, management commands,
 * registry state and server-side information between layers. ApiRegistryInfo is the only type with
 * logic: it checks the requested data directories against two timestamp maps to decide which need
 * attention.
 */
using BRIVANIX;
using TalbeToGateway;
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Text.Json.Nodes;

// ######################################################################

namespace SelroRel
{
    public class AsyncResponse
    {
        public bool Status = false;
        public System.Net.HttpStatusCode StatusCode = System.Net.HttpStatusCode.Unused;
        public string Response = "";
        public string RespMediaType = "";
        public string Error = "";
        public string Exception = "";
    }

    public class AsyncToken
    {
        public bool Status = false;
        public Microsoft.Identity.Client.AuthenticationResult Result;
    }

    public class NetCommandFile
    {
    }

    public class NetCommandManage
    {
        public ApiCommandManage Command { get; set; }
        /// <summary>
        /// Both dictionaries start empty rather than null, so callers can add named values and
        /// lists without creating them first.
        /// </summary>
        public Dictionary<string, string> Values { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, List<string>> Lists { get; set; } = new Dictionary<string, List<string>>();
    }

    // ################################################################
    // Configuration reply types ...
    // ################################################################
    public class ApiRegistryInfo
    {
        public string RegistryRoot { get; set; }
        public List<string> PresentDataDirectories { get; set; }
        public List<string> RequestedDataDirectories { get; set; }
        public Dictionary<string, DateTime> LatestServiceUpdate { get; set; } = new Dictionary<string, DateTime>();
        public Dictionary<string, DateTime> ZipFilesUpdate { get; set; } = new Dictionary<string, DateTime>();
        public ApiRegistryInfo() { }

        /// <summary>
        /// Returns true when something needs action, and fills two lists: directories with no
        /// service entry go to errs, and directories whose zip entry is missing or older than their
        /// service entry go to zipUpdNeeded. For example, with requested A and B, service A=t2 and
        /// B=t1, and zip A=t1, both A and B land in zipUpdNeeded.
        /// </summary>
        public bool AttentionNeeded(out List<string> zipUpdNeeded, out List<string> errs)
        {
            errs = new List<string>();
            zipUpdNeeded = new List<string>();
            if (RequestedDataDirectories == null || RequestedDataDirectories.Count == 0)
            {
                errs.Add("No Gateway Directories Configured!");
                // With nothing requested, the method returns after adding this single error, and
                // zipUpdNeeded stays empty.
                return true;
            }
            foreach (string reqDir in RequestedDataDirectories)
            {
                bool serviceFound = this.LatestServiceUpdate.TryGetValue(reqDir, out DateTime serviceUpdate);
                bool zipFound = ZipFilesUpdate.TryGetValue(reqDir, out DateTime zipUpdate);
                // A directory with no service entry is reported only as an error and skips the zip
                // check, so it never appears in both lists. Keys are matched with the dictionary's
                // default case-sensitive comparer. No separator is inserted before "data\", so
                // RegistryRoot needs a trailing one.
                if (!serviceFound)
                    errs.Add("Subdirectory missing: " + this.RegistryRoot + @"data\" + reqDir);
                else if (!zipFound || zipUpdate < serviceUpdate)
                    zipUpdNeeded.Add(reqDir);
            }

            // Only a strictly older zip counts, so equal timestamps are treated as up to date.
            return zipUpdNeeded.Count > 0 || errs.Count > 0;
        }
    }

    public class ServerSideInfo
    {
        public bool Status { get; set; } = true;
        public Dictionary<string, string> WindowsUser { get; set; }
        public List<string> Response { get; set; } = new List<string>();
        public List<string> ServerErrors { get; set; } = new List<string>();
        public string NetUser { get; set; } = "";
        public string NetAuthentication { get; set; } = "Not Authenticated";
        public Dictionary<string, string> Config { get; set; } = new Dictionary<string, string>();
        public string DatabasePath { get; set; } = string.Empty;
        public HousekeepingInfo DbHousekeeping { get; set; } = new HousekeepingInfo();
    }

    public class HousekeepingInfo
    {
        public int MajorVersionDB { get; set; } = 11;
        public int MinorVersionDB { get; set; } = 7;
        public string LastError { get; set; } = "xx";
        public string LastSaveTimeDate { get; set; } = "";
        public string User { get; set; } = "";
        public string Machine { get; set; } = "";
    }

}
