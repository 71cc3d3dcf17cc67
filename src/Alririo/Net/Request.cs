namespace Alririo.Net
{
    public class Request : IRequest
    {
        public Request(string data, object context = null)
        {
            Data = data;
            Context = context;
        }

        public string Data { get; }
        public object Context { get; }

        public override string ToString() => Data;
    }
}
