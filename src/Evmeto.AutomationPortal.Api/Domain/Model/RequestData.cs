/*
 * XML root element "Request" holding repeated "Field" elements, each read into one
 * RequestDataField.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    [XmlRoot("Request")]
    public class RequestData
    {
        [XmlElement(ElementName = "Field")]
        public List<RequestDataField>? RequestFields { get; set; }
    }
}
