// Stand-in for the discovery library's engine (Quest.ServerDiscovery.Engine), which cannot be had
// here: a discovery run checks each address with a TCP connection and compares it with a baseline.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Quest.ServerDiscovery.Engine.Configuration;

namespace Quest.ServerDiscovery.Engine
{
    /// <summary>
    /// The discovery log; each run appends one line to it.
    /// </summary>
    public static class Logger
    {
        private static string logFile;

        public static void Init(string path)
        {
            logFile = path;
            File.AppendAllText(logFile, string.Empty);
        }

        public static void Write(string message)
        {
            File.AppendAllText(logFile, DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
        }
    }

    public class Server
    {
        public string Address { get; set; }

        public string State { get; set; }

        public string Status { get; set; }
    }

    /// <summary>
    /// One run of a document's history: its date and how many servers it found in each status.
    /// </summary>
    public class DiscoveryRun
    {
        public DateTime Date { get; set; }

        public int New { get; set; }

        public int Changed { get; set; }

        public int Missing { get; set; }

        public int Unchanged { get; set; }
    }

    public class DiscoveryDocument
    {
        public DiscoveryDocument()
        {
            Servers = new List<Server>();
            History = new List<DiscoveryRun>();
        }

        public List<Server> Servers { get; set; }

        public List<DiscoveryRun> History { get; set; }
    }

    public static class Discovery
    {
        public const string Online = "Online", Offline = "Offline", NotChecked = "Not checked";
        public const string New = "New", Changed = "Changed", Missing = "Missing", Unchanged = "Unchanged";

        /// <summary>
        /// Checks each address ("host" or "host:port", port 1433 by default) and compares it, by
        /// address, with the baseline, which may be null.
        /// </summary>
        public static DiscoveryDocument Run(List<string> addresses, DiscoveryDocument baseline)
        {
            DiscoveryOptions options = DiscoveryOptions.Instance;
            DiscoveryDocument result = new DiscoveryDocument();
            List<Server> before = baseline == null ? new List<Server>() : baseline.Servers;
            if (baseline != null)
                result.History.AddRange(baseline.History);
            DiscoveryRun run = new DiscoveryRun { Date = DateTime.Now };
            foreach (string address in addresses)
            {
                Server old = before.Find(server => SameAddress(server.Address, address));
                string state = !options.EnablePing ? NotChecked : IsOnline(address, options.PingTimeout) ? Online : Offline;
                string status = old == null ? New : old.State != state ? Changed : Unchanged;
                result.Servers.Add(new Server { Address = address, State = state, Status = status });
            }
            foreach (Server old in before.Where(server => !addresses.Any(address => SameAddress(server.Address, address))))
            {
                run.Missing++;
                if (options.DontRemoveMissingServersFromBaseline)
                    result.Servers.Add(new Server { Address = old.Address, State = old.State, Status = Missing });
            }
            run.New = result.Servers.Count(server => server.Status == New);
            run.Changed = result.Servers.Count(server => server.Status == Changed);
            run.Unchanged = result.Servers.Count(server => server.Status == Unchanged);
            result.History.Add(run);
            Logger.Write(string.Format("Discovery of {0} servers: {1} new, {2} changed, {3} missing, {4} unchanged", addresses.Count, run.New, run.Changed, run.Missing, run.Unchanged));
            return result;
        }

        private static bool SameAddress(string first, string second)
        {
            return string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsOnline(string address, int timeout)
        {
            string[] parts = address.Split(':');
            try
            {
                using (TcpClient client = new TcpClient())
                    return client.ConnectAsync(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : 1433).Wait(timeout) && client.Connected;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
