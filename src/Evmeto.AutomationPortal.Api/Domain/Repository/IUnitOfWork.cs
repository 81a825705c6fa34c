/*
 * BeginTransactionAsync returns an EF Core IDbContextTransaction for the caller to commit and
 * dispose.
 */
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore.Storage;

namespace Evmeto.AutomationPortal.Api.Domain.Repository;

public interface IUnitOfWork
{
    Task CompleteAsync();
    Task<IDbContextTransaction> BeginTransactionAsync();
}
