/*
 * One Field element: Id, Name, Type and TimezoneOffset are XML attributes, and Value is the
 * element text, e.g. <Field Id="3" Name="Host">value</Field>.
 */
using System.Xml.Serialization;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class RequestDataField
    {
        [XmlAttribute]
        public int Id { get; set; }

        [XmlAttribute]
        public string? Name { get; set; }

        [XmlAttribute]
        public string? Type { get; set; }

        [XmlAttribute]
        public string? TimezoneOffset { get; set; }

        [XmlText]
        public string? Value { get; set; }
    }
}
