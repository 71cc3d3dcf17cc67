using System.IO;

namespace Quanotra.Swissdec.Transmitter
{
  public abstract partial class Command
  {
    /// <summary>
    /// The file at the path resolved against the client's working directory (an empty path names
    /// the default directory), with the default extension when it has none; its folder is
    /// created. Null for a null path.
    /// </summary>
    protected FileInfo CreateFile(string filePath, string defaultDirectory, string defaultExtension)
    {
      var path = this.Options.GetFilePath(filePath, defaultDirectory, null, defaultExtension);
      if (path == null)
      {
        return null;
      }

      Directory.CreateDirectory(Path.GetDirectoryName(path));
      return new FileInfo(path);
    }
  }
}
