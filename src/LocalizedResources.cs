/// <summary>
/// Generated strongly typed resource class holding resource manager and culture fields; its only
/// member is an empty internal constructor.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCode]
internal sealed class LocalizedResources
{
    private static global::System.Resources.ResourceManager resourceMan;
    private static global::System.Globalization.CultureInfo resourceCulture;

    internal LocalizedResources()
    {
    }
}
