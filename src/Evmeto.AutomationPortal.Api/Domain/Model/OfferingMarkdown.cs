/*
 * Title and text for an offering; OfferingId is the key, so each offering has at most one row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class OfferingMarkdown
    {
        [Key]
        [Column(name: "OfferingID")]
        public int OfferingId { get; set; }

        public string? Title { get; set; }

        public string? Text { get; set; }
    }
}
