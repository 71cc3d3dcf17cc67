namespace Mibelio.Domains
{
    /// <summary>
    /// Names the assembly of the domain model (typeof(Query).Assembly).
    /// </summary>
    public class Query
    {
    }
}
