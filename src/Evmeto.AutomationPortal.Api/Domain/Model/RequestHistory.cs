/*
 * Log entry of an action a user took on a request. It does not derive from ObjectBase, so it
 * declares its own sortable Id and Created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class RequestHistory
    {
        [CanSort]
        [Column(name: "ID")]
        public int Id { get; set; }

        [CanSort]
        [Column(TypeName = "datetime")]
        public DateTime Created { get; set; }

        [CanSort]
        public string User { get; set; } = null!;

        [CanSort]
        public string Action { get; set; } = null!;

        [Column(name: "RequestID")]
        public int RequestId { get; set; }

        /// <summary>
        /// Yields Id, Created, User and Action; RequestId is not tagged, so it cannot be sorted on.
        /// </summary>
        public static IList<string> SortableFields => CanSortAttribute.GetSortableFields<RequestHistory>();
    }
}
