/*
 * Checks submitted request data against a list of field definitions: first that every required
 * field is present, then that each submitted value fits its field's type. Checking stops at the
 * first problem, which is thrown as a FieldValueException with a formatted resource message. Text
 * fields are tested against an optional regular expression. Selection fields are tested against
 * the field's allowed values only when the field is linked to a list.
 */
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;

namespace Evmeto.AutomationPortal.Api.Service
{
    /// <summary>
	/// RequestDataValidator class.
	/// </summary>
	public class RequestDataValidator
    {
        /// <summary>
        /// Field definitions that submitted fields are matched to by Id.
        /// </summary>
        private readonly IList<Field> _fields;

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestDataValidator" /> class.
        /// </summary>
        /// <param name="fields">The field definitions.</param>
        public RequestDataValidator(IList<Field> fields)
        {
            _fields = fields;
        }

        /// <summary>
        /// Validates the specified request data.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        public void Validate(RequestData requestData)
        {
            // Required fields are checked before values, so a missing required field is reported
            // even when other submitted values are also invalid.
            ValidateRequiredFields(requestData);
            ValidateValues(requestData);
        }

        private void ValidateRequiredFields(RequestData requestData)
        {
            var requestFields = requestData.RequestFields;
            var requiredFields = _fields.Where(field => field.Required);

            foreach (var requiredField in requiredFields)
            {
                // Only presence is checked: a required field submitted with an empty value passes
                // this step.
                var requestField = requestFields.FirstOrDefault(f => f.Id == requiredField.Id);

                if (requestField == null)
                {
                    throw new FieldValueException(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.RequiredField, requiredField.Name));
                }
            }
        }

        private void ValidateValues(RequestData requestData)
        {
            foreach (var requestField in requestData.RequestFields)
            {
                // SingleOrDefault also throws InvalidOperationException if two definitions share
                // this Id; a submitted field with no definition is rejected below.
                var field = _fields.SingleOrDefault(f => f.Id == requestField.Id);

                if (field == null)
                {
                    throw new FieldValueException(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.FieldValidationFieldNotFound, requestField.Name));
                }

                // Field types not listed in this switch pass without any value check.
                switch ((FieldType)field.Type)
                {
                    case FieldType.TextBox:
                    case FieldType.SecureTextBox:
                        ValidateTextBox(field, requestField);
                        break;
                    case FieldType.ListSingleSelection:
                    case FieldType.RadioButton:
                        ValidateSingleSelection(field, requestField);
                        break;
                    case FieldType.ListMultipleSelection:
                        ValidateMultipleSelection(field, requestField);
                        break;
                }
            }
        }

        private void ValidateTextBox(Field field, RequestDataField requestDataField)
        {
            if (!string.IsNullOrWhiteSpace(field.RegEx))
            {
                var regexPattern = field.RegEx;
                // Only the i flag is honoured: RegExFlags "gi" gives IgnoreCase, while "g" or an
                // empty value gives None.
                var regexOptions = string.IsNullOrWhiteSpace(field.RegExFlags) || !field.RegExFlags.Contains('i') ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase;

                var regex = new System.Text.RegularExpressions.Regex(regexPattern, regexOptions);

                // IsMatch succeeds on a match anywhere in the value, so a pattern must carry its
                // own anchors to constrain the whole text.
                if (!regex.IsMatch(requestDataField.Value))
                {
                    throw new FieldValueException(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.InvalidRegexMatch, field.RegEx, field.Name));
                }
            }
        }

        private void ValidateSingleSelection(Field field, RequestDataField requestDataField)
        {
            // Without a linked list, any value is accepted.
            if (field.ListId.HasValue)
            {
                var anyMatches = field.Values.Any(value => value.Value == requestDataField.Value);

                // An empty value is accepted even when it is not among the allowed values; other
                // values must equal an allowed value exactly, including case.
                if (anyMatches || string.IsNullOrEmpty(requestDataField.Value))
                {
                    return;
                }

                var validValues = string.Join(", ", field.Values.Select(v => v.Value));
                throw new FieldValueException(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.ListValueNotFound, field.Name, requestDataField.Value, validValues));
            }
        }

        private void ValidateMultipleSelection(Field field, RequestDataField requestDataField)
        {
            if (field.ListId.HasValue)
            {
                // Entries are split on commas without trimming and compared exactly: with allowed
                // values A and B, "A,B" gives 2 entries and 2 matches and passes, while "A,C"
                // gives 2 against 1 and throws.
                var count = requestDataField.Value.Split(",").Length;
                var matches = requestDataField.Value.Split(",").Count(v => field.Values.Select(x => x.Value).Contains(v));

                if (count == matches || string.IsNullOrEmpty(requestDataField.Value))
                {
                    return;
                }

                var validValues = string.Join(", ", field.Values.Select(v => v.Value));
                throw new FieldValueException(string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.ListValueNotFound, field.Name, requestDataField.Value, validValues));
            }
        }
    }
}
