/*
 * Entity linking a user string to a resource, which is identified by a type string plus an integer
 * ResourceId.
 */
using System.ComponentModel.DataAnnotations;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    public class Favourite
    {

        [Key()]
        public int ID { get; set; }

        public string User { get; set; }

        public string ResourceType { get; set; }

        public int ResourceId { get; set; }

    }
}
