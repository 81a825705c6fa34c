// Stand-in for SQL Server under the web catalogue's EF6 model: the EF6 configuration (named by the entityFramework
// section's codeConfigurationType) that serves the portal database from SQLite through the served
// System.Data.SQLite.EF6 provider. Mono's SQLiteConnection names no provider factory, so the factory is resolved here.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Evmeto.Stubs.WebHost
{
    public class SqliteConfiguration : DbConfiguration
    {
        public SqliteConfiguration()
        {
            var services = new SqliteProviderServices((DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", services);
            SetProviderServices("System.Data.SQLite.EF6", services);
            SetProviderFactoryResolver(new FactoryResolver());
        }

        private class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection) =>
                connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
        }
    }
}
