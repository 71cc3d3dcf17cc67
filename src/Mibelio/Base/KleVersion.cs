namespace Mibelio.Base
{
    /// <summary>
    /// KLE standard versions the data layer has schemas for.
    /// </summary>
    public enum KleVersion
    {
        V1
    }
}
