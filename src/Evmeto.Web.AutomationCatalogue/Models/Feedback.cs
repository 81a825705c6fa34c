/*
 * Feedback entity holding the page URL, creation time, user and text. Its NotMapped read-only
 * properties expose Text, User and Created under other names and add no columns.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    public class Feedback
    {
        [Key()]
        public int Id { get; set; }

        public string Url { get; set; }

        public DateTime Created { get; set; }

        public string User { get; set; }

        public string Text { get; set; }

        /// <summary>The feedback's text, as the feedback table names it.</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Comment => Text;

        /// <summary>
        /// Returns the same value as User, read from it on every access.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string SubmittedBy => User;

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DateTime SubmitDate => Created;
    }
}
