using System.Xml.Serialization;

namespace FrameworkExtensions;

public static class StringExtensions
{
    /// <summary>
    /// Reads an object of type <typeparamref name="T"/> from the XML text that XmlSerializer wrote for it.
    /// </summary>
    public static T DeserializeFromXMLStr<T>(this string xml)
    {
        using var reader = new StringReader(xml);
        return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
    }

    /// <summary>
    /// The first three numbers of a version string: "1.2.3.4" and "1.2.3+abc" both give "1.2.3".
    /// </summary>
    public static string ToShortVersionString(this string version)
    {
        var numbers = (version ?? string.Empty).Split('+', '-')[0].Split('.');
        return string.Join(".", numbers.Take(3));
    }
}
