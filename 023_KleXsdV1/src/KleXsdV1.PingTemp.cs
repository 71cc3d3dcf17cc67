// TEMPORARY (issue 4): stand-ins for the four ping types that issue 3 writes in KleXsdV1.Ping.cs.
// Delete this file when main with "Merge issue3" is merged into this branch.
namespace Kle.Xsd.V1
{
    public partial class PingType { }
    public partial class PingResponseType { }
    public partial class CheckInteroperabilityType { }
    public partial class CheckInteroperabilityResponseType { }
}
