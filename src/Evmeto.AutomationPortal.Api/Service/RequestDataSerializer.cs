using Evmeto.AutomationPortal.Api.Domain.Model;
using System.Xml;

namespace Evmeto.AutomationPortal.Api.Service
{
    /// <summary>
	/// RequestDataSerializer class.
	/// </summary>
	public class RequestDataSerializer
    {
        /// <summary>
        /// Fields and offset are left unset by the parameterless constructor; the serialization
        /// methods shown never read them.
        /// </summary>
        private readonly IList<Field> _fields;
        private readonly int _timeZoneOffset;

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestDataSerializer"/> class.
        /// </summary>
        public RequestDataSerializer()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestDataSerializer"/> class.
        /// </summary>
        /// <param name="fields">The field definitions.</param>
        /// <param name="timeZoneOffset">The time zone offset.</param>
        public RequestDataSerializer(IList<Field> fields, int timeZoneOffset = 0)
        {
            EnsureThat.EnsureArg.IsNotNull(fields, nameof(fields));

            _fields = fields;
            _timeZoneOffset = timeZoneOffset;
        }

        /// <summary>
        /// Serializes request data to XML.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        public string ToXml(RequestData requestData)
        {
            return Serialize(requestData);
        }

        /// <summary>
        /// Deserializes XML to RequestData.
        /// </summary>
        /// <param name="requestDataXml">The requestdata XML.</param>
        public RequestData FromXml(string requestDataXml)
        {
            // Null or empty input yields null instead of a deserialization error, so callers must
            // handle a null result.
            if (string.IsNullOrEmpty(requestDataXml))
            {
                return null;
            }

            using var reader = new StringReader(requestDataXml);

            // The XML must match the RequestData serialization contract; malformed XML throws from
            // Deserialize.
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(RequestData));
            return (RequestData)serializer.Deserialize(reader);
        }

        /// <summary>
        /// Output has no XML declaration and no namespace declarations, so it can be embedded in
        /// other XML as a fragment.
        /// </summary>
        private static string Serialize(RequestData? requestData)
        {
            var settings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true
            };

            // The single empty qualified name stops the serializer from adding its default xsi and
            // xsd namespace prefixes.
            var xmlns = new System.Xml.Serialization.XmlSerializerNamespaces(new[] { System.Xml.XmlQualifiedName.Empty });

            using var stringWriter = new StringWriter();
            using var writer = XmlWriter.Create(stringWriter, settings);

            var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(RequestData));
            xmlSerializer.Serialize(writer, requestData, xmlns);

            // The string is read while the writer is still open; this works because XmlSerializer
            // flushes the writer once it finishes.
            return stringWriter.ToString();
        }

        /// <summary>
        /// Serializes XmlNode to XmlString.
        /// </summary>
        /// <param name="xml">The XmlNode.</param>
        public static string Serialize(XmlNode xml)
        {
            var settings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true
            };

            using var stringWriter = new StringWriter();
            using var writer = XmlWriter.Create(stringWriter, settings);

            // Writes the node and its children as-is, again without an XML declaration.
            xml.WriteTo(writer);
            // The flush is required because the writer is disposed only after the return, and
            // unflushed content would be missing from the string.
            writer.Flush();

            return stringWriter.ToString();
        }
    }
}
