using System;
using System.Linq;

namespace Alririo
{
	/// <summary>
	/// An error as it is shown and sent: the exception's type name, its message and its details. A
	/// user error (command line) keeps its message as details; any other error details the type and
	/// message of each exception of its tree.
	/// </summary>
	public class Error
	{
		public Error(Exception exception, bool isUserError)
			: this(exception, exception.GetType().ToString(), exception.Message, isUserError ? exception.Message : string.Join(Environment.NewLine, exception.Exceptions().Select(e => e.FormatMessage())))
		{
		}

		/// <summary>
		/// An error received from elsewhere; its exception only carries the message.
		/// </summary>
		public Error(string type, string message, string details)
			: this(new Exception(message), type, message, details)
		{
		}

		private Error(Exception exception, string type, string message, string details)
		{
			Exception = exception;
			Type = type;
			Message = message;
			Details = details;
		}

		public Exception Exception { get; }
		public string Type { get; }
		public string Message { get; }
		public string Details { get; }

		public override string ToString() => $"{Type}: {Message}";
	}
}
