using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// One Swissdec service configuration (ELM, KLE or IXMEVAN, and which of its systems), made from
  /// a CfgElm, CfgKle or CfgIxmevan value; its address and protocol version come from the settings.
  /// </summary>
  public class Configuration
  {
    public static readonly Configuration DebugNext = CfgElm.DebugNext;
    public static readonly Configuration Elm = CfgElm.Debug;
    public static readonly Configuration Kle = CfgKle.DebugNext;
    public static readonly Configuration Ixmevan = CfgIxmevan.DebugNext;

    /// <summary>
    /// The Cfg enums are internal, so the conversion takes any enum; the values of the three do
    /// not overlap. Aliases share a value, so the first declared name stands for all of them.
    /// </summary>
    public static implicit operator Configuration(Enum cfg)
    {
      var type = cfg.GetType();
      var value = Convert.ToInt32(cfg);
      var name = type.GetFields(BindingFlags.Public | BindingFlags.Static).First(f => Convert.ToInt32(f.GetValue(null)) == value).Name;
      return new Configuration(type.Name.Substring("Cfg".Length), name, value);
    }

    [JsonConstructor]
    private Configuration(string kind, string name, int value)
    {
      this.Kind = kind;
      this.Name = name;
      this.Value = value;
    }

    /// <summary>
    /// Elm, Kle or Ixmevan.
    /// </summary>
    public string Kind { get; }

    public string Name { get; }

    public int Value { get; }

    [JsonIgnore]
    public SwissdecSettings.Service Service => SwissdecSettings.Current.GetService(this);

    public decimal CurrentVersion() => this.Service.Version;

    public string GetSwissdecTargetHint(decimal version) => $"{this} target: {this.Service.Uri} (protocol {version})";

    public string GetSwissdecProxyHint(decimal version) => $"{this} proxy: {(string.IsNullOrEmpty(SwissdecSettings.Current.Proxy) ? "none" : SwissdecSettings.Current.Proxy)}";

    public override string ToString() => $"{this.Kind}.{this.Name}";
  }
}
