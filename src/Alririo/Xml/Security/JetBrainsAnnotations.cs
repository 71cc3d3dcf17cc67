/*
 * Empty marker attributes allowed on any kind of target; being internal, they stay within the
 * assembly compiled with them, and they carry no data.
 */
namespace JetBrains.Annotations
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class PublicAPIAttribute : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class UsedImplicitlyAttribute : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class NotNullAttribute : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class CanBeNullAttribute : System.Attribute
    {
    }
}
