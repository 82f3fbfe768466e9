/*
 * An interrupt vector's hexadecimal address and name, held as XML attributes.
 */
using System.Xml.Serialization;

namespace QuadeTia.Explorer8051.Domain.BOs.Entities;

public class InterruptVector
{
    [XmlAttribute]
    public string Address { get; set; }

    [XmlAttribute]
    public string InterruptName { get; set; }
}
