namespace QuadeTia.Explorer8051.DALXmlResource.Properties;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal partial class Resources
{

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if ((resourceMan == null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuadeTia.Explorer8051.DALXmlResource.Properties.Resources", typeof(Resources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }

    internal static string InstructionSet
    {
        get
        {
            return ResourceManager.GetString("InstructionSet", resourceCulture);
        }
    }

    internal static string InterruptVectors
    {
        get
        {
            return ResourceManager.GetString("InterruptVectors", resourceCulture);
        }
    }

    internal static string Sbits
    {
        get
        {
            return ResourceManager.GetString("Sbits", resourceCulture);
        }
    }

    internal static string SFRs
    {
        get
        {
            return ResourceManager.GetString("SFRs", resourceCulture);
        }
    }
}
