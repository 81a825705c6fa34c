/*
 * Entity storing one string value for a Request, tagged with a FieldID that has no navigation
 * property.
 */
using System.ComponentModel.DataAnnotations;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    public class SecureRequestData
    {
        public int ID { get; set; }

        public int RequestID { get; set; }

        public string Value { get; set; }

        public int FieldID { get; set; }

        public virtual Request Request { get; set; }
    }
}
