/*
 * Exposes the shared AppDbContext through IUnitOfWork, so repositories can stage changes and
 * callers commit them together.
 */
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Persistence.Context;
using Microsoft.EntityFrameworkCore.Storage;

namespace Evmeto.AutomationPortal.Api.Persistence.Repository;

public class UnitOfWork : IUnitOfWork
{
    private readonly AppDbContext _context;

    public UnitOfWork(AppDbContext context)
    {
        _context = context;
    }

    public async Task CompleteAsync()
    {
        await _context.SaveChangesAsync();
    }

    /// <summary>
    /// The returned transaction belongs to the caller, who must commit or dispose it; saves made on
    /// this context meanwhile run inside it.
    /// </summary>
    public async Task<IDbContextTransaction> BeginTransactionAsync()
    {
        IDbContextTransaction transaction = await _context.Database.BeginTransactionAsync();

        return transaction;
    }
}
