/*
 * Custom XML serialization contract that also exposes an ElementName.
 */
using System.Xml.Serialization;

namespace Welvirel.Eaf.Core.Model
{
    public interface SerializableIfc : IXmlSerializable
    {
        string ElementName { get; }
    }
}
