/*
 * Entity pairing a user string with a layout string; ID is its key by Entity Framework convention.
 */
using System.ComponentModel.DataAnnotations;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    public class AdminDashboard
    {

        public int ID { get; set; }

        public string User { get; set; }

        public string Layout { get; set; }

    }
}
