/*
 * Result of ExecuteCommand: Count is the rows on this page, and TotalCount is the rows matching
 * before paging.
 */
using Evmeto.AutomationPortal.Api.Domain.Model;
using System.Collections.Generic;

namespace Evmeto.AutomationPortal.Api.Domain.Database
{
    public class CustomQueryData
    {
        public int TotalCount { get; set; }

        public int Count { get; set; }

        public IList<IList<CustomQueryColumn>> Rows { get; set; } = null!;
    }
}
