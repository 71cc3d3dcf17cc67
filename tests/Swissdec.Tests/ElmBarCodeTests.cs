/*
 * Checks elm barcode. The command must write a PNG whose PDF417 symbol decodes back to exactly the
 * input text, and a missing input file must end with exit code 255. Both tests start the server
 * before running the command.
 */
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.PDF417;

namespace Swissdec.Tests
{
    /// <summary>
    /// `swissdec elm barcode`: an ELM document as a PDF417 image.
    /// </summary>
    public class ElmBarCodeTests
    {
        [Fact]
        public void BarcodeWritesAPdf417ImageThatDecodesToTheDocument()
        {
            using var swissdec = new SwissdecProcess();
            swissdec.StartServer();
            // The text has a non-ASCII letter and a trailing newline, so the decoded comparison
            // also proves both survive encoding.
            var document = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<SalaryDeclaration><Person Name=\"Müller\" Salary=\"5000.00\"/></SalaryDeclaration>\n";
            File.WriteAllText(Path.Combine(swissdec.WorkingDirectory, "decl.xml"), document);

            var (exitCode, output) = swissdec.Run("elm", "barcode", "decl.xml", "out.png");

            var path = Path.Combine(swissdec.WorkingDirectory, "out.png");
            Assert.Equal(0, exitCode);
            Assert.Contains("ELM barcode written: " + path, output);
            // L8 loads one byte per pixel. A 300×100 image, for example, gives a 30000-byte
            // buffer, matching Width*Height and the Gray8 format below.
            using var image = Image.Load<L8>(path);
            var pixels = new byte[image.Width * image.Height];
            image.CopyPixelDataTo(pixels);
            // HybridBinarizer turns the gray levels into black and white modules before the PDF417
            // reader looks for the symbol.
            var bitmap = new BinaryBitmap(new HybridBinarizer(new RGBLuminanceSource(pixels, image.Width, image.Height, RGBLuminanceSource.BitmapFormat.Gray8)));
            Assert.Equal(document, new PDF417Reader().decode(bitmap).Text);
        }

        [Fact]
        public void BarcodeOfAMissingFileIsAnError()
        {
            using var swissdec = new SwissdecProcess();
            swissdec.StartServer();

            // Only the input name is given, and the missing file is the error reported.
            var (exitCode, output) = swissdec.Run("elm", "barcode", "missing.xml");

            Assert.Equal(255, exitCode);
            Assert.Contains("ERROR: FileNotFoundException", output);
        }
    }
}
