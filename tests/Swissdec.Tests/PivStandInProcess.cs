using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Quanotra.Swissdec.Transmitter;

namespace Swissdec.Tests
{
    /// <summary>
    /// The PIV stand-in (stubs/PivStandIn) started on a free port; Dispose stops it.
    /// </summary>
    public sealed class PivStandInProcess : IDisposable
    {
        private readonly StandIn standIn;

        /// <summary>
        /// Extra arguments follow the port, e.g. --elm-results-after=N.
        /// </summary>
        public PivStandInProcess(params string[] args)
            : this(new Dictionary<string, string>(), args)
        {
        }

        /// <summary>
        /// The environment holds extra variables of the stand-in's process, e.g. KLE_INSURER_CERTIFICATE.
        /// </summary>
        public PivStandInProcess(IDictionary<string, string> environment, params string[] args)
        {
            Port = FreePort();
            standIn = new StandIn(StandIn.PathOf("PivStandIn", "piv-standin"), environment, args.Prepend(Port.ToString()).ToArray());
            if (!standIn.WaitFor("listening").Contains("listening"))
                throw new InvalidOperationException("piv-standin did not start");
        }

        public int Port { get; }

        /// <summary>
        /// A service of the PIV stand-in at 127.0.0.1:port.
        /// </summary>
        public static SwissdecSettings.Service Service(int port, string kind, decimal version) =>
            new SwissdecSettings.Service { Uri = new Uri($"http://127.0.0.1:{port}/piv/{kind}"), Version = version };

        /// <summary>
        /// Settings pointing ELM and KLE at 127.0.0.1:port.
        /// </summary>
        public static void PointSettingsAt(SwissdecProcess swissdec, int port) => swissdec.UseSettings(new SwissdecSettings
        {
            Proxy = "",
            Services = { ["Elm"] = Service(port, "elm", 4), ["Kle"] = Service(port, "kle", 1) },
        });

        /// <summary>
        /// Gives the program what a KLE cabinet needs to open: a client certificate, the insurer's
        /// certificate (its key in Home/insurer.pfx, for the insurer stand-in, which reads it at its
        /// first request), settings pointing KLE at 127.0.0.1:port (and naming the KLE UI), and
        /// company.json in its working directory.
        /// </summary>
        public static void PointKleSettingsAt(SwissdecProcess swissdec, int port, string kleUiPath = null)
        {
            File.WriteAllBytes(Path.Combine(swissdec.Home, "client.pfx"), XmlSecurityTests.CreateCertificate("client").Export(X509ContentType.Pfx));
            var insurer = XmlSecurityTests.CreateCertificate("insurer");
            File.WriteAllBytes(Path.Combine(swissdec.Home, "insurer.pfx"), insurer.Export(X509ContentType.Pfx));
            File.WriteAllBytes(Path.Combine(swissdec.Home, "insurer.cer"), insurer.Export(X509ContentType.Cert));
            var kle = Service(port, "kle", 1);
            kle.ServerCertificate = "insurer.cer";
            swissdec.UseSettings(new SwissdecSettings { KleUiPath = kleUiPath, ClientCertificate = "client.pfx", Services = { ["Kle"] = kle } });
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Kle", "company.json"), Path.Combine(swissdec.WorkingDirectory, "company.json"));
        }

        public static int FreePort() => StandIn.FreePort();

        public void Dispose() => standIn.Dispose();
    }
}
