// ReSharper disable InconsistentNaming

namespace ApplicationBase.Properties;

/// <summary>
/// Describes dependency between method input and output.
/// </summary>
/// <remarks>
/// <para>Function Definition Table syntax:</para>
/// <list type="table">
/// <item><term>FDT      ::= FDTRow [;FDTRow]*</term></item>
/// <item><term>FDTRow   ::= Input =&gt; Output | Output &lt;= Input</term></item>
/// <item><term>Input    ::= ParameterName: Value [, Input]*</term></item>
/// <item><term>Output   ::= [ParameterName: Value]* {halt|stop|void|nothing|Value}</term></item>
/// <item><term>Value    ::= true | false | null | notnull | canbenull</term></item>
/// </list>
/// If method has single input parameter, it's name could be omitted.
/// Using <c>halt</c> (or <c>void</c>/<c>nothing</c>, which is the same)
/// for method output means that the method doesn't return normally.<br />
/// <c>canbenull</c> annotation is only applicable for output parameters.<br />
/// You can use multiple <c>[ContractAnnotation]</c> for each FDT row, or use
/// single attribute with rows separated by semicolon.<br />
/// </remarks>
/// <example><code>
/// [ContractAnnotation("=&gt; halt")]
/// public void TerminationMethod()
/// [ContractAnnotation("halt &lt;= condition: false")]
/// public void Assert(bool condition, string text) // Regular Assertion method
/// [ContractAnnotation("s:null =&gt; true")]
/// public bool IsNullOrEmpty(string s) // String.IsNullOrEmpty
/// [ContractAnnotation("null =&gt; null; notnull =&gt; notnull")]
/// public object Transform(object data) // Method which returns null if parameter is null, and not null if parameter is not null
/// [ContractAnnotation("s:null=&gt;false; =&gt;true,result:notnull; =&gt;false, result:null")]
/// public bool TryParse(string s, out Person result)
/// </code></example>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class ContractAnnotationAttribute : Attribute
{
    public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates)
    {
        Contract       = contract;
        ForceFullStates = forceFullStates;
    }
    public ContractAnnotationAttribute([NotNull] string contract) 
        : this(contract, false)
    { }

    [NotNull]
    public string Contract { get; private set; }
    public bool ForceFullStates { get; private set; }
}

/// <summary>
/// Indicates that the IEnumerable passed as a parameter is completely handled while the method is on the stack.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class InstantHandleAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Parameter)]
public sealed class InvokerParameterNameAttribute : Attribute { }


/// <summary>
/// Indicates that the function is just init template.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class SourceTemplateAttribute : Attribute { }

/// <summary>
/// Indicates whether the marked element should be localized.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public sealed class LocalizationRequiredAttribute : Attribute
{
    public LocalizationRequiredAttribute() : this(true) { }

    public LocalizationRequiredAttribute(bool required) => Required = required;

    public bool Required { get; private set; }
}

/// <summary>
/// Indicates that values of the marked type should not be compared using the '==' or '!=' operators.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
public sealed class CannotApplyEqualityOperatorAttribute : Attribute { }

/// <summary>
/// When applied to an attribute, specifies a requirement for any type marked
/// with the attribute to implement or inherit specific type or types.
/// </summary>
/// <example><code>
/// [BaseTypeRequired(typeof(IComponent))] // Specify requirement
/// [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
/// public class ComponentAttribute : Attribute { }
/// 
/// [Component] // ComponentAttribute requires implementing IComponent interface
/// public class MyComponent : IComponent { }
/// </code></example>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
[BaseTypeRequired(typeof(Attribute))]
public sealed class BaseTypeRequiredAttribute([NotNull] Type baseType) : Attribute
{
    [NotNull]
    public Type BaseType { get; private set; } = baseType;
}

// ReSharper restore InconsistentNaming
/// <summary>
/// Indicates that the marked method does not make any observable state changes.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class PureAttribute : Attribute { }

/// <summary>
/// Indicates that the value of the marked element can never be <c>null</c>.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
                AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event)]
public sealed class NotNullAttribute : Attribute { }
