namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// A configuration setting stored in the database
    /// </summary>
    public class Config
    {
        /// <summary>
        /// A key and value pair read at runtime in place of a code constant.
        /// </summary>
        public int ID { get; set; }

        public string ConfigKey { get; set; }

        public string ConfigValue { get; set; }
    }
}
