/// <summary>
/// Carries a single parameter name as a settable property.
/// </summary>
public class ExistingFamilyParam
{
    public string Name { get; set; }
}
