using System;

namespace Alririo.Net
{
    /// <summary>
    /// Raw, transport (<c>string</c>) response packet.
    /// </summary>

    public interface IResponse
    {
        String Data { get; }

        Object RequestContext { get; }
    }

    /// <summary>
    /// Raw, transport (<c>string</c>) request packet.
    /// </summary>

    public interface IRequest
    {
        String Data { get; }

        Object Context { get; }
    }
}
