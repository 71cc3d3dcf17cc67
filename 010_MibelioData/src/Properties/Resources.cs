namespace Mibelio.Data.Properties
{
    /// <summary>
    /// The texts of the four KLE 2018-09-01 schemas (Resources.V1*.cs), in the plain form that
    /// covers the messages the program sends and receives.
    /// </summary>
    public static partial class Resources
    {
    }
}
