// Part of the SQL Server stand-in for the web catalogue's EF6 model: SQLite's provider services with a manifest
// that also knows the SQL Server store types the model names: nvarchar(max) (Query.Password) is stored as SQLite
// text like every nvarchar, and rowversion ([Timestamp] Request.RowVersion) as a blob.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Evmeto.Stubs.WebHost
{
    public class SqliteProviderServices : DbProviderServices
    {
        private readonly DbProviderServices _inner;

        public SqliteProviderServices(DbProviderServices inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// The manifest EF passes in is ignored; commands are always built with the inner
        /// provider's ISO8601 manifest, whatever token GetDbProviderManifest was asked for.
        /// </summary>
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree) =>
            _inner.CreateCommandDefinition(_inner.GetProviderManifest("ISO8601"), commandTree);

        protected override string GetDbProviderManifestToken(DbConnection connection) => _inner.GetProviderManifestToken(connection);

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => new Manifest(_inner.GetProviderManifest(manifestToken));

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            _inner.CreateDatabase(connection, commandTimeout, storeItemCollection);

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            _inner.DatabaseExists(connection, commandTimeout, storeItemCollection);

        /// <summary>SQLite's manifest, read from its own provider's XML, plus the SQL Server types as copies of SQLite's.</summary>
        private class Manifest : DbXmlEnabledProviderManifest
        {
            private static readonly System.Collections.Generic.Dictionary<string, string> SqlServerTypes = new System.Collections.Generic.Dictionary<string, string>
            {
                ["nvarchar(max)"] = "nvarchar",
                ["rowversion"] = "blob",
            };

            private readonly DbProviderManifest _inner;

            public Manifest(DbProviderManifest inner) : base(ManifestXml())
            {
                _inner = inner;
            }

            private static XmlReader ManifestXml()
            {
                var assembly = typeof(System.Data.SQLite.EF6.SQLiteProviderFactory).Assembly;
                using (var stream = assembly.GetManifestResourceStream("System.Data.SQLite.SQLiteProviderServices.ProviderManifest.xml"))
                {
                    var document = XDocument.Load(stream);
                    foreach (var sqlServerType in SqlServerTypes)
                    {
                        // First throws InvalidOperationException if SQLite's manifest XML has no
                        // Type named nvarchar or blob; each copy keeps all of that type's facets
                        // and differs only in its Name.
                        var sqliteType = document.Descendants().First(e => e.Name.LocalName == "Type" && (string)e.Attribute("Name") == sqlServerType.Value);
                        var copy = new XElement(sqliteType);
                        copy.SetAttributeValue("Name", sqlServerType.Key);
                        sqliteType.AddAfterSelf(copy);
                    }
                    return XmlReader.Create(new StringReader(document.ToString()));
                }
            }

            private TypeUsage Inner(TypeUsage storeType)
            {
                // Example: a rowversion column is looked up as SQLite's blob, with its facets
                // kept; any other name must already exist in SQLite's manifest, or First throws.
                var name = SqlServerTypes.TryGetValue(storeType.EdmType.Name, out var sqliteName) ? sqliteName : storeType.EdmType.Name;
                var type = _inner.GetStoreTypes().First(t => t.Name == name);
                return TypeUsage.Create(type, storeType.Facets);
            }

            public override TypeUsage GetEdmType(TypeUsage storeType) => _inner.GetEdmType(Inner(storeType));

            public override TypeUsage GetStoreType(TypeUsage edmType)
            {
                var store = _inner.GetStoreType(edmType);
                var type = GetStoreTypes().First(t => t.Name == store.EdmType.Name);
                return TypeUsage.Create(type, store.Facets);
            }

            protected override XmlReader GetDbInformation(string informationType) => _inner.GetInformation(informationType);
        }
    }
}
