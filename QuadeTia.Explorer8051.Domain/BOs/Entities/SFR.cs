/*
 * An SFR's hexadecimal address and name, held as XML attributes.
 */
using System.Xml.Serialization;

namespace QuadeTia.Explorer8051.Domain.BOs.Entities;

public class SFR
{
    [XmlAttribute]
    public string Address { get; set; }

    [XmlAttribute]
    public string Name { get; set; }
}
