using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Encode an ELM document as a 2D barcode image")]
  public class ElmBarCode2DOptions : CommandOptions
  {
    internal const string Verb = "barcode";

    public ElmBarCode2DOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base (parentOptions, args)
    {
      this.Arguments = this.Parse(args);
    }

    public override string CommandVerb{
      get { return ElmBarCode2DOptions.Verb; }
    }
  }
}
