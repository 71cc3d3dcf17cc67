using System;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// A SOAP fault the service answered with.
  /// </summary>
  public class PivFaultException : Exception
  {
    public PivFaultException(string message, Exception innerException) : base(message, innerException)
    {
    }
  }
}
