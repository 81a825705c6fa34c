/*
 * Lookup row whose string Value is its key; Request.State refers to it.
 */
using System.ComponentModel.DataAnnotations;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class RequestState
    {
        [Key]
        public string Value { get; set; } = null!;
    }
}
