namespace Alririo.Net
{
    public interface IEndpointClientFactory
    {
        EndpointSettings Settings { get; }

        IEndpointClientFactory With(EndpointSettings settings);
        
        IEndpointClient CreateClient();
    }
}
