namespace Alririo.Net
{
    public class Response : IResponse
    {
        public Response(string data, object requestContext = null)
        {
            Data = data;
            RequestContext = requestContext;
        }

        public string Data { get; }
        public object RequestContext { get; }

        public override string ToString() => Data;
    }
}
