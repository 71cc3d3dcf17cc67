using System;
using System.IO;
using System.Linq;
using Alririo.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using ZXing;
using ZXing.PDF417;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Encodes the ELM document given as argument into one PDF417 symbol and writes it as a PNG,
  /// to the second argument or beside the document.
  /// </summary>
  public class ElmBarCode2DCommand : Command
  {
    /// <summary>
    /// Pixels per module, so that the symbol reads back from the image.
    /// </summary>
    private const int Scale = 2;

    public ElmBarCode2DCommand(ICommandOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var arguments = this.Options.Arguments.ToArray();
      var input = PathEx.GetFullPath(arguments.FirstOrDefault() ?? throw new CommandLineException(this.Options, "IN-FILE is missing"), this.Options.CurrentWorkingDirectory);
      var output = arguments.Length > 1 ? PathEx.GetFullPath(arguments[1], this.Options.CurrentWorkingDirectory) : Path.ChangeExtension(input, ".png");

      // A document too large for one symbol makes the writer throw.
      var writer = new BarcodeWriterGeneric
      {
        Format = BarcodeFormat.PDF_417,
        Options = new PDF417EncodingOptions { CharacterSet = "UTF-8" },
      };
      var matrix = writer.Encode(File.ReadAllText(input));

      using (var image = new Image<L8>(matrix.Width * Scale, matrix.Height * Scale))
      {
        for (var y = 0; y < image.Height; y++)
        {
          for (var x = 0; x < image.Width; x++)
          {
            image[x, y] = new L8(matrix[x / Scale, y / Scale] ? (byte)0 : (byte)255);
          }
        }

        image.SaveAsPng(output);
      }

      this.RaiseLogEvent(target, $"ELM barcode written: {output}");
      this.RaiseCompleted(target);
    }
  }
}
