/*
 * Entity recording a timestamped action string by a user against one Request, joined through
 * RequestID; the virtual Request navigation lets EF6 load the parent lazily.
 */
using Newtonsoft.Json;
using Evmeto.Web.AutomationCatalogue.Utils;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    public class RequestHistory
    {
        public int ID { get; set; }

        public DateTime Created { get; set; }

        public string User { get; set; }

        public string Action { get; set; }

        public int RequestID { get; set; }

        public virtual Request Request { get; set; }

    }

}
