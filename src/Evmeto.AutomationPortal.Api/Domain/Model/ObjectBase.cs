/*
 * Shared Id, Created and Updated columns for Field, Offering, Query, Request and Service; all
 * three are sortable, so they appear in every subclass's SortableFields.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class ObjectBase
    {
        [CanSort]
        [Column(name: "ID")]
        public int Id { get; set; }

        [CanSort]
        [Column(TypeName = "datetime")]
        public DateTime Created { get; set; }

        [CanSort]
        [Column(TypeName = "datetime")]
        public DateTime Updated { get; set; }
    }
}
