using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// The settings file swissdec.settings.json beside the program, or the file SWISSDEC_SETTINGS
  /// names: per service kind ("Elm") or configuration ("Elm.DebugNext") its address and version.
  /// </summary>
  public class SwissdecSettings
  {
    public static SwissdecSettings Current => current.Value;

    public static string Path => Environment.GetEnvironmentVariable("SWISSDEC_SETTINGS") is string path && path.Length > 0
      ? path
      : System.IO.Path.Combine(AppContext.BaseDirectory, "swissdec.settings.json");

    public string Proxy { get; set; }

    /// <summary>
    /// The KLE UI program that `kle ui` starts; a relative path is taken from the settings file's
    /// folder.
    /// </summary>
    public string KleUiPath { get; set; }

    public string GetKleUiPath() => string.IsNullOrEmpty(this.KleUiPath)
      ? throw new InvalidOperationException($"No KleUiPath in {Path}")
      : System.IO.Path.GetFullPath(this.KleUiPath, System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));

    /// <summary>
    /// The PKCS#12 file of the certificate that signs the requests and decrypts the replies
    /// (KLE), relative to the settings file, and its password.
    /// </summary>
    public string ClientCertificate { get; set; }

    public string ClientCertificatePassword { get; set; }

    /// <summary>
    /// A certificate file (PKCS#12 with its key, or a certificate alone), relative to the settings
    /// file; null when none is set.
    /// </summary>
    public X509Certificate2 LoadCertificate(string file, string password = null)
    {
      if (string.IsNullOrEmpty(file))
      {
        return null;
      }

      var path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)), file);
      return X509Certificate2.GetCertContentType(path) == X509ContentType.Pkcs12
        ? X509CertificateLoader.LoadPkcs12FromFile(path, password)
        : X509CertificateLoader.LoadCertificateFromFile(path);
    }

    public Dictionary<string, Service> Services { get; set; } = new Dictionary<string, Service>();

    /// <summary>
    /// Per polling rate, the seconds between two ELM status polls and until the polling times out;
    /// the settings file may set either rate.
    /// </summary>
    public Dictionary<PollingRateKind, Polling> ElmPolling { get; set; } = new Dictionary<PollingRateKind, Polling>
    {
      [PollingRateKind.Fast] = new Polling { Interval = 2, Timeout = 120 },
      [PollingRateKind.Standard] = new Polling { Interval = 10, Timeout = 900 },
    };

    public Service GetService(Configuration configuration)
    {
      return this.Services.TryGetValue(configuration.ToString(), out var service) || this.Services.TryGetValue(configuration.Kind, out service)
        ? service
        : throw new InvalidOperationException($"No service for {configuration} in {Path}");
    }

    public class Service
    {
      public Uri Uri { get; set; }

      public decimal Version { get; set; }

      /// <summary>
      /// The certificate file of the receiver, which the requests are encrypted for and whose
      /// signature the replies carry.
      /// </summary>
      public string ServerCertificate { get; set; }
    }

    public class Polling
    {
      public double Interval { get; set; }

      public double Timeout { get; set; }
    }

    private static readonly Lazy<SwissdecSettings> current = new Lazy<SwissdecSettings>(() => JsonConvert.DeserializeObject<SwissdecSettings>(File.ReadAllText(Path)));
  }
}
