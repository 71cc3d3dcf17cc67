using System;

namespace Alririo.Net
{
    public interface IEndpoint
    {
        String Url { get; }
        Func<Exception, Exception> ToBusinessError { get; }
        Func<Exception, Boolean> IsBusinessError { get; }

        IPingOp CreatePingOp(ITimeService timeService);
    }
}
