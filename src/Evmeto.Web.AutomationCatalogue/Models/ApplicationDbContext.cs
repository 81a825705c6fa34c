/*
 * Entity Framework 6 context for the portal database. Each DbSet exposes one entity table for
 * querying and saving. The base constructor resolves the connection from the name
 * PortalConnection. Model building drops the pluralizing convention, so each table takes its
 * entity class name unchanged.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace Evmeto.Web.AutomationCatalogue.Models
{

    /// <summary>
    /// Class to represent the SQL Server database connection
    /// </summary>
    public class ApplicationDbContext : DbContext
    {
        /// <summary>
        /// EF first looks for a connection string called PortalConnection in the application
        /// configuration.
        /// </summary>
        public ApplicationDbContext() : base("PortalConnection") { }

        public DbSet<Service> Services { get; set; }

        public DbSet<Offering> Offerings { get; set; }

        public DbSet<Field> Fields { get; set; }

        public DbSet<Request> Requests { get; set; }

        public DbSet<RequestState> RequestStates { get; set; }

        public DbSet<RequestQuery> RequestQueries { get; set; }

        public DbSet<List> Lists { get; set; }

        public DbSet<ListValue> ListValues { get; set; }

        public DbSet<Config> Configurations { get; set; }

        public DbSet<Query> Queries { get; set; }

        public DbSet<File> Files { get; set; }

        public DbSet<QueryParameter> QueryParameters { get; set; }

        public DbSet<QueryOutput> QueryOutputs { get; set; }

        public DbSet<FieldParameter> FieldParameters { get; set; }

        public DbSet<Log> Logs { get; set; }

        public DbSet<OfferingMarkdown> OfferingMarkdown { get; set; }

        public DbSet<WikiItem> WikiItems { get; set; }

        public DbSet<RequestHistory> RequestHistory { get; set; }

        public DbSet<Feedback> Feedback { get; set; }

        public DbSet<Favourite> Favourites { get; set; }

        public DbSet<AdminDashboard> AdminDashboards { get; set; }

        public DbSet<SecureRequestData> SecureRequestData { get; set; }

        protected override void OnModelCreating(System.Data.Entity.DbModelBuilder modelBuilder)
        {
            if (modelBuilder == null)
            {
                throw new System.ArgumentNullException(nameof(modelBuilder));
            }

            // Without this removal EF6 would pluralize table names, mapping class Service to a
            // table Services; with it the table is Service.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }
    }
}
