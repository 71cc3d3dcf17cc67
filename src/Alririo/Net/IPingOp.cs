using System;

namespace Alririo.Net
{
    public interface IPingOp
    {
        Boolean? IsOnline { get; }

        IPingOp SetResponse(IResponse response);
        IPingOp SetError(Exception error, Boolean online);

        IRequest CreateRequest();
        IConnectionState ToConnectionState();
    }
}
