/*
 * Sends Grpc.Core log output through a TraceWriter by handing it to TextWriterLogger as the
 * writer.
 */
using Alririo.Diagnostics;
using Grpc.Core.Logging;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Alririo.Reactive.Linq;

namespace Alririo.Grpc
{
    public class GrpcTraceLogger : TextWriterLogger
    {
        public GrpcTraceLogger() :
            base(new TraceWriter())
        {
        }
    }
}
