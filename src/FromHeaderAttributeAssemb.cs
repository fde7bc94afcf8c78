/// <summary>
/// Holds the assembly title and version as compile-time constants.
/// </summary>
public struct FromHeaderAttributeAssemb
{
    public const string Title = "FromHeaderAttribute";
    public const string Version = "2.0.4";
}
