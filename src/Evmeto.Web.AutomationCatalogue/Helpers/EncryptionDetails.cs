namespace Evmeto.Web.AutomationCatalogue.Helpers
{
    /// <summary>
    /// Details required to encrypt a field/value in the DB if Azure DB level encryption is configured
    /// </summary>
    public class EncryptionDetails
    {
        /// <summary>
        /// The Table Name
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// The Column Name
        /// </summary>
        public string ColumnName { get; set; }
    }
}
