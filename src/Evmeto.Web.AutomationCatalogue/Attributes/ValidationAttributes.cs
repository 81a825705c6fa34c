/*
 * Five DataAnnotations validators for single properties: markup in text, ';'-separated group
 * names, regular expression syntax, non-negative minutes and CSS hex colours. Each one lets a null
 * or a value of another type pass, so a [Required] or the property's own type has to catch those.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Evmeto.Web.AutomationCatalogue.Attributes
{
    /// <summary>Refuses text that holds HTML markup.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValidateNoHtmlAttribute : ValidationAttribute
    {
        /// <summary>
        /// A match needs '&lt;' followed, after optional spaces and '/', by a letter or '!':
        /// "&lt;b&gt;" and "&lt;/ div&gt;" fail validation, while "3 &lt; 4 and 5 &gt; 2" passes
        /// because '4' follows the '&lt;'.
        /// </summary>
        private static readonly Regex Markup = new Regex(@"<\s*/?\s*[a-zA-Z!][^>]*>", RegexOptions.Compiled);

        protected override ValidationResult IsValid(object value, ValidationContext validationContext) =>
            value is string text && Markup.IsMatch(text)
                ? new ValidationResult($"{validationContext.DisplayName} must not contain HTML.")
                : ValidationResult.Success;
    }

    /// <summary>Group names are separated by ';'; none may be empty or hold characters a group name cannot.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValidateAdGroupAttribute : ValidationAttribute
    {
        private static readonly Regex Invalid = new Regex(@"[<>""*]", RegexOptions.Compiled);

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (!(value is string groups))
            {
                return ValidationResult.Success;
            }
            foreach (var group in groups.Split(';'))
            {
                // An empty or blank segment fails, so "Admins;;Users", a trailing ';' or an empty
                // string is refused; for a blank segment the message shows ''.
                if (string.IsNullOrWhiteSpace(group) || Invalid.IsMatch(group))
                {
                    return new ValidationResult($"'{group.Trim()}' is not a valid group name.");
                }
            }
            return ValidationResult.Success;
        }
    }

    /// <summary>The text must be a regular expression that compiles.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValidateRegexSyntaxAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (!(value is string pattern) || pattern.Length == 0)
            {
                return ValidationResult.Success;
            }
            try
            {
                // Only compiling matters: the instance is discarded and the pattern is never run
                // against any input.
                _ = new Regex(pattern);
                return ValidationResult.Success;
            }
            catch (ArgumentException e)
            {
                return new ValidationResult($"The regular expression is not valid: {e.Message}");
            }
        }
    }

    /// <summary>Time saved is a number of minutes and cannot be negative.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValidateTimeSavedAttribute : ValidationAttribute
    {
        /// <summary>
        /// Zero is allowed; only values below it fail.
        /// </summary>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext) =>
            value is int minutes && minutes < 0 ? new ValidationResult("Time Saved cannot be negative.") : ValidationResult.Success;
    }

    /// <summary>Colours are CSS hex colours such as #1a2b3c or #abc.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValidateColorAttribute : ValidationAttribute
    {
        /// <summary>
        /// Exactly 3 or 6 hex digits after '#': "#abc" and "#1A2B3C" pass, while "#abcd" and "abc"
        /// fail; an empty string is let through by the check below.
        /// </summary>
        private static readonly Regex Hex = new Regex("^#([0-9a-fA-F]{3}|[0-9a-fA-F]{6})$", RegexOptions.Compiled);

        protected override ValidationResult IsValid(object value, ValidationContext validationContext) =>
            value is string color && color.Length > 0 && !Hex.IsMatch(color)
                ? new ValidationResult($"'{color}' is not a colour such as #1a2b3c.")
                : ValidationResult.Success;
    }
}
