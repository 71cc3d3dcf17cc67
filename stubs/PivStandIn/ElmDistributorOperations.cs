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

        [SoapOperation("DeclareSalary")]
        private static XElement DeclareSalary(XElement request)
        {
            var job = new Job
            {
                Key = Guid.NewGuid().ToString("N"),
                Declaration = request.Element(Ns + "Declaration")?.Elements().SingleOrDefault() ?? throw new SoapFault("soap:Client", "Declaration is missing"),
                Test = (bool?)request.Element(Ns + "Test") ?? false,
                Substitutes = (string)request.Element(Ns + "Substitutes"),
                Receivers = request.Elements(Ns + "Receiver").ToDictionary(r => r.Value, r => "Processing"),
            };
            lock (Jobs)
                Jobs[job.Key] = job;
            return Response(request, new XElement(Ns + "JobKey", job.Key));
        }

        /// <summary>
        /// Every receiver still processing has its result once the job was asked for its status
        /// the number of times given on the command line.
        /// </summary>
        [SoapOperation("GetStatus")]
        private static XElement GetStatus(XElement request)
        {
            lock (Jobs)
            {
                var job = Find(request);
                if (++job.StatusCalls >= ResultsAfter)
                    foreach (var receiver in job.Receivers.Where(r => r.Value == "Processing").Select(r => r.Key).ToList())
                        job.Receivers[receiver] = "ResultAvailable";
                return Response(request, job.Receivers.Select(r => new XElement(Ns + "Receiver", new XAttribute("name", r.Key), r.Value)));
            }
        }

        [SoapOperation("GetResult")]
        private static XElement GetResult(XElement request)
        {
            lock (Jobs)
            {
                var job = Find(request);
                return Response(request, new XElement(Ns + "Result", Result(job, Processed(job, request))));
            }
        }

        [SoapOperation("ReleaseCompletion")]
        private static XElement ReleaseCompletion(XElement request)
        {
            lock (Jobs)
            {
                var job = Find(request);
                var receiver = Processed(job, request);
                job.Receivers[receiver] = "CompletionReleased";
                return Response(request, new XElement(Ns + "State", job.Receivers[receiver]));
            }
        }

        private static Job Find(XElement request)
        {
            return Jobs.TryGetValue((string)request.Element(Ns + "JobKey") ?? "", out var job) ? job
                : throw new SoapFault("soap:Client", "Unknown job key");
        }

        /// <summary>
        /// The request's receiver, which must have its result.
        /// </summary>
        private static string Processed(Job job, XElement request)
        {
            var receiver = (string)request.Element(Ns + "Receiver") ?? "";
            return !job.Receivers.TryGetValue(receiver, out var state) ? throw new SoapFault("soap:Client", $"Job {job.Key} has no receiver '{receiver}'")
                : state == "Processing" ? throw new SoapFault("soap:Client", $"No result yet for '{receiver}'")
                : receiver;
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

        private static XElement Response(XElement request, params object[] content) => new XElement(Ns + (request.Name.LocalName + "Response"), content);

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
