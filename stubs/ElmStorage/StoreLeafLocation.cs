// Stand-in for the ELM storage library (Elm.Storage.Files, Quanotra.Swissdec.Storage), outside code
// that is not to be had: a small working replacement with only what the transmitter calls.
using System.IO;

namespace Elm.Storage.Files
{
    /// <summary>
    /// A file of the store.
    /// </summary>
    public interface IStoreLeafLocation
    {
        string FullName { get; }
    }

    public class StoreLeafLocation : IStoreLeafLocation
    {
        public StoreLeafLocation(FileInfo file)
        {
            this.File = file;
        }

        public FileInfo File { get; }

        public string FullName => this.File.FullName;
    }
}

namespace Quanotra.Swissdec.Storage
{
}
