/*
 * Entity Framework Core context with one DbSet per domain entity. When the model is built, it
 * first applies every IEntityTypeConfiguration found in this assembly. It then sets each listed
 * entity's table name explicitly. Because those names are set afterwards, they take precedence
 * over any table name the configurations chose. ConfigureConventions attaches a converter to all
 * DateTime properties. The converter leaves values unchanged on write and marks them as UTC on
 * read.
 */
using Evmeto.AutomationPortal.Api.Domain.Model;
using Microsoft.EntityFrameworkCore;
using System.Reflection;

namespace Evmeto.AutomationPortal.Api.Persistence.Context;

using Service = Evmeto.AutomationPortal.Api.Domain.Model.Service;

public class AppDbContext : DbContext
{
    public AppDbContext(DbContextOptions<AppDbContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// default! only silences the nullable warning; the base DbContext assigns these set properties
    /// when the context is constructed.
    /// </summary>
    public DbSet<Config> Config { get; set; } = default!;

    public DbSet<Service> Services { get; set; } = default!;

    public DbSet<Offering> Offerings { get; set; } = default!;

    public DbSet<Request> Requests { get; set; } = default!;

    public DbSet<Field> Fields { get; set; } = default!;

    public DbSet<List> Lists { get; set; } = default!;

    public DbSet<ListValue> ListValues { get; set; } = default!;

    public DbSet<OfferingMarkdown> OfferingMarkdowns { get; set; } = default!;

    public DbSet<RequestHistory> RequestHistories { get; set; } = default!;

    public DbSet<Query> Queries { get; set; } = default!;

    public DbSet<QueryOutput> QueryOutputs { get; set; } = default!;

    public DbSet<FieldParameter> FieldParameters { get; set; } = default!;

    public DbSet<QueryParameter> QueryParameters { get; set; } = default!;

    public DbSet<RequestState> RequestStates { get; set; } = default!;

    public DbSet<Favorite> Favorites { get; set; } = default!;

    public Microsoft.EntityFrameworkCore.DbSet<Evmeto.AutomationPortal.Api.Domain.Model.SecureRequestData> SecureRequestData { get; set; } = default!;

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);

        builder.ApplyConfigurationsFromAssembly(Assembly.GetExecutingAssembly());

        // Set Naming Conventions. Move to Configurations when required.
        builder.Model.FindEntityType(typeof(Config))!
            .SetTableName("Config");

        // FindEntityType returns null for a type outside the model, so the null-forgiving operator
        // turns a missing entity into a NullReferenceException while the model is built.
        builder.Model.FindEntityType(typeof(Service))!
            .SetTableName("Service");

        builder.Model.FindEntityType(typeof(Offering))!
            .SetTableName("Offering");

        builder.Model.FindEntityType(typeof(Request))!
            .SetTableName("Request");

        builder.Model.FindEntityType(typeof(Field))!
            .SetTableName("Field");

        builder.Model.FindEntityType(typeof(List))!
            .SetTableName("List");

        builder.Model.FindEntityType(typeof(ListValue))!
            .SetTableName("ListValue");

        builder.Model.FindEntityType(typeof(OfferingMarkdown))!
            .SetTableName("OfferingMarkdown");

        builder.Model.FindEntityType(typeof(RequestHistory))!
            .SetTableName("RequestHistory");

        builder.Model.FindEntityType(typeof(Query))!
            .SetTableName("Query");

        builder.Model.FindEntityType(typeof(QueryOutput))!
            .SetTableName("QueryOutput");

        builder.Model.FindEntityType(typeof(FieldParameter))!
            .SetTableName("FieldParameter");

        builder.Model.FindEntityType(typeof(QueryParameter))!
            .SetTableName("QueryParameter");

        builder.Model.FindEntityType(typeof(RequestState))!
            .SetTableName("RequestState");

        // The table name is spelled differently from the Favorite class name, so queries against
        // this entity read and write the "Favourite" table.
        builder.Model.FindEntityType(typeof(Favorite))!
            .SetTableName("Favourite");

    }

    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        // Registered as a model-wide convention, so individual entity configurations do not need
        // to repeat this conversion.
        configurationBuilder
            .Properties<DateTime>()
            .HaveConversion<UtcValueConverter>();
    }

    /// <summary>
    /// SpecifyKind changes only the Kind flag, not the clock value. For example, a stored 10:00 is
    /// read back as 10:00 UTC. A local time saved through this converter is stored as-is, with no
    /// conversion.
    /// </summary>
    private class UtcValueConverter : Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<DateTime, DateTime>
    {
        public UtcValueConverter()
        : base(
            v => v,
            v => DateTime.SpecifyKind(v, DateTimeKind.Utc))
        {
        }
    }
}
