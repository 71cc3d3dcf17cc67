/*
 * Exceptions for signature and encryption failures; a signature failure also carries a Reasons
 * value that callers can branch on instead of parsing the message.
 */
using System;

namespace Alririo.Security
{
	public class SignatureException : Exception
	{
		public enum Reasons
		{
			Unspecified = 0,
			SignatureConfirmationFailure,
			SignatureCertificateMissing
		}

		public SignatureException(Reasons reason, string message) : base(message)
		{
			Reason = reason;
		}

		public Reasons Reason { get; }
	}

	public class EncryptionException : Exception
	{
		public EncryptionException(string message) : base(message)
		{
		}

		public EncryptionException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
