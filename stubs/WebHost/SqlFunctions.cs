// Stand-in for SQL Server's own functions that the portal's EF6 queries are translated to, registered with SQLite:
// TruncateTime (DbFunctions.TruncateTime: the date part of a date-time, as SQLite stores it, yyyy-MM-dd 00:00:00).
using System;
using System.Data.SQLite;
using System.Globalization;

namespace Evmeto.Stubs.WebHost
{
    public static class SqlFunctions
    {
        private static bool _registered;

        public static void Register()
        {
            if (_registered)
            {
                return;
            }
            SQLiteFunction.RegisterFunction(typeof(TruncateTime));
            _registered = true;
        }

        [SQLiteFunction(Name = "TruncateTime", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class TruncateTime : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull)
                {
                    return DBNull.Value;
                }
                var value = DateTime.Parse(Convert.ToString(args[0], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                return value.Date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }
    }
}
