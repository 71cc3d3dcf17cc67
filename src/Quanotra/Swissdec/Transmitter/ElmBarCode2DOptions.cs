/*
 * Command-line options for the barcode verb: they parse the input path and an optional output
 * path, and create the command that writes the document as a PDF417 PNG.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Encode an ELM document as a 2D barcode image")]
  public class ElmBarCode2DOptions : CommandOptions
  {
    internal const string Verb = "barcode";

    /// <summary>
    /// Takes no cabinet: the command runs on the Engine.
    /// </summary>
    public ElmBarCode2DOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base (parentOptions, args)
    {
      this.Arguments = this.Parse(args);
    }

    public override string CommandVerb{
      get { return ElmBarCode2DOptions.Verb; }
    }

    /// <summary>
    /// Reads Application.Current, so an Application must already be constructed; the command's
    /// target is the Engine's entity id.
    /// </summary>
    public override ICommand? CreateCommand()
    {
      return new ElmBarCode2DCommand (this, Application.Current.Engine.EntityId);
    }

    /// <summary>
    /// Shown in usage; the brackets mark the output as optional, since the command uses a second
    /// argument only when it is given.
    /// </summary>
    protected override IEnumerable<string> ArgumentPrototypes
    {
      get
      {
        yield return "IN-FILE";
        // Default: beside IN-FILE, same name with .png.
        yield return "[OUT.png]";
      }
    }
  }
}
