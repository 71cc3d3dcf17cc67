// Stand-in for the Swissdec ELM distributor: the ELM operations (DeclareSalary, GetStatus,
// GetResult, ReleaseCompletion) as plain SOAP 1.1, the operation being the body's element. What it
// is sent is kept in memory; each result is computed from the declaration it was sent (its root
// element, element count and SHA-256 digest). A receiver's result is available after the number of
// GetStatus calls given with --elm-results-after=N (default 1) on the command line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace PivStandIn
{
    public static class ElmDistributorOperations
    {
        public static readonly XNamespace Ns = "urn:quanotra:swissdec:elm-distributor";

        public static readonly string[] Names = { "DeclareSalary", "GetStatus", "GetResult", "ReleaseCompletion" };

        /// <summary>
        /// The answer's body element to the operation's body element; throws what becomes a
        /// soap:Fault.
        /// </summary>
        public static XElement Handle(XElement operation)
        {
            var name = operation.Name.LocalName;
            lock (Jobs)
            {
                if (name == "DeclareSalary")
                {
                    var job = new Job
                    {
                        Key = Guid.NewGuid().ToString("N"),
                        Declaration = operation.Element(Ns + "Declaration").Elements().Single(),
                        Test = (bool)operation.Element(Ns + "Test"),
                        Substitutes = (string)operation.Element(Ns + "Substitutes"),
                        Receivers = operation.Elements(Ns + "Receiver").ToDictionary(r => r.Value, r => "Processing"),
                    };
                    Jobs[job.Key] = job;
                    return Response(name, new XElement(Ns + "JobKey", job.Key));
                }

                var found = Jobs.TryGetValue((string)operation.Element(Ns + "JobKey") ?? "", out var declared) ? declared
                    : throw new InvalidOperationException("unknown job key");
                var receiver = (string)operation.Element(Ns + "Receiver");
                if (receiver != null && !found.Receivers.ContainsKey(receiver))
                    throw new InvalidOperationException($"job {found.Key} has no receiver '{receiver}'");

                switch (name)
                {
                    case "GetStatus":
                        if (++found.StatusCalls >= ResultsAfter)
                            foreach (var r in found.Receivers.Keys.Where(r => found.Receivers[r] == "Processing").ToList())
                                found.Receivers[r] = "ResultAvailable";
                        return Response(name, found.Receivers.Select(r => new XElement(Ns + "Receiver", new XAttribute("name", r.Key), r.Value)));
                    case "GetResult":
                        if (found.Receivers[receiver] == "Processing")
                            throw new InvalidOperationException($"no result yet for '{receiver}'");
                        return Response(name, new XElement(Ns + "Result", Result(found, receiver)));
                    case "ReleaseCompletion":
                        if (found.Receivers[receiver] == "Processing")
                            throw new InvalidOperationException($"no result to release for '{receiver}'");
                        found.Receivers[receiver] = "CompletionReleased";
                        return Response(name, new XElement(Ns + "State", found.Receivers[receiver]));
                }
            }
            throw new InvalidOperationException($"unknown operation '{name}'");
        }

        private static XElement Result(Job job, string receiver)
        {
            var text = job.Declaration.ToString(SaveOptions.DisableFormatting);
            return new XElement(Ns + "ElmResult",
                new XAttribute("jobKey", job.Key),
                new XAttribute("receiver", receiver),
                new XElement(Ns + "Root", job.Declaration.Name.LocalName),
                new XElement(Ns + "Namespace", job.Declaration.Name.NamespaceName),
                new XElement(Ns + "ElementCount", job.Declaration.DescendantsAndSelf().Count()),
                new XElement(Ns + "Digest", Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)))),
                new XElement(Ns + "Test", job.Test),
                job.Substitutes == null ? null : new XElement(Ns + "Substitutes", job.Substitutes));
        }

        private static XElement Response(string operation, params object[] content) => new XElement(Ns + (operation + "Response"), content);

        private static int ResultsAfter => Environment.GetCommandLineArgs()
            .Where(a => a.StartsWith("--elm-results-after="))
            .Select(a => int.Parse(a.Substring("--elm-results-after=".Length)))
            .DefaultIfEmpty(1).Last();

        private class Job
        {
            public string Key;
            public XElement Declaration;
            public bool Test;
            public string Substitutes;
            public Dictionary<string, string> Receivers;
            public int StatusCalls;
        }

        private static readonly Dictionary<string, Job> Jobs = new Dictionary<string, Job>();
    }
}
