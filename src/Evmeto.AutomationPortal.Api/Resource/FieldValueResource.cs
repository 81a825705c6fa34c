/*
 * Returns one stored field value of a request; Value is typed object so any kind of value fits.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class FieldValueResource
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string TimezoneOffset { get; set; }
        public string Type { get; set; }
        public object Value { get; set; }
    }
}
